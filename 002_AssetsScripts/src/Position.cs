/*
 * Holds a world position and a Y-axis heading, filled from a Transform and written to or read from
 * a ByteBuf as four floats: x, y, z, then angle. read must follow the same order as write.
 */
using UnityEngine;

public class Position
{
    public static Position instance = new Position();
    public Vector3 v = Vector3.zero;
    public float angle;

    public Position()
    {

    }

    public Position(Vector3 p, float angle)
    {
        v = p;
        this.angle = angle;
    }

    public Position reset(Transform tf)
    {
        v = tf.position;
        angle = tf.eulerAngles.y;
        return this;
    }

    public void write(ByteBuf buf)
    {
        buf.writeFloat(v.x);
        buf.writeFloat(v.y);
        buf.writeFloat(v.z);
        buf.writeFloat(angle);
    }

    public void read(ByteBuf buffer)
    {
        v.x = buffer.readFloat();
        v.y = buffer.readFloat();
        v.z = buffer.readFloat();
        angle = buffer.readFloat();
    }

}
