using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Strips any custom material from every Image under this object once, at start, so each renders
/// with the default UI material.
/// </summary>
public class Imsgrdg : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // GetComponentsInChildren includes this object's own Image, and by default skips inactive
        // children.
        Image[] images = transform.GetComponentsInChildren<Image>();
        foreach (var child in images)
        {
            if (child.material != null)
            {
                // Assigning null makes Unity UI fall back to its default material.
                child.material = null;
            }
        }
    }

    // Update is called once per frame
    void Update () {
    }
}
