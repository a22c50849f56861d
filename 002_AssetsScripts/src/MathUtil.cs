/*
 * Picks a random point within radius of center on the XZ plane, snapped to the NavMesh when a
 * nearby position is found.
 */
using UnityEngine;

public class MathUtil
{/* 随机位置 */

	public static Vector3 randomPosition(Vector3 center, float radius)
	{
		Vector2 circle = Random.insideUnitCircle * radius;
		Vector3 target = new Vector3(center.x + circle.x, center.y, center.z + circle.y);
		UnityEngine.AI.NavMeshHit hit;
        if (UnityEngine.AI.NavMesh.SamplePosition(target, out hit, 100.0f, 1))
        {
            target = hit.position;
        }

        return target;
	}

}
