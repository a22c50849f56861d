/*
 * Turns a packet object into brace-delimited text through reflection and writes it to the Unity
 * console. Log resets one shared StringBuilder and sets the line separator, then Gen walks the
 * public instance fields declared on the packet's own type. Gen hands nested packet fields to
 * GenPackage and other array fields to GenArray, and all of them append to that same builder.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using UnityEngine;
namespace Assets.Scripts.Game.ERMJ
{
    public class PacketDebug
    {
        /// <summary>
        /// Shared by every call and by the recursive helpers, so Log must clear it first and one
        /// packet is built at a time.
        /// </summary>
        static StringBuilder builder = new StringBuilder();
        /// <summary>
        /// Written before each field: a newline when Log is called with space true, nothing when
        /// false.
        /// </summary>
        static string line = "\n";
        public static void Log(object data, bool space = true)
        {
            // Clearing the length reuses the buffer, so text from the previous packet never leaks
            // into this one.
            builder.Length = 0;
            line = space ? "\n":"";
            builder.Append("{");
            PacketDebug.Gen(data);
            builder.Append(line);
            builder.Append("}");
            // Example: a packet with only an int field a equal to 1, logged with space true,
            // prints "{", "a:1,", "}" on separate lines.
            UnityEngine.Debug.Log(builder);
        }
        protected static void Gen(object data)
        {
            // DeclaredOnly skips inherited fields, so only fields declared on the runtime type
            // itself are printed.
            FieldInfo[] fields = data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (FieldInfo fi in fields)
            {
                if (fi.GetValue(data) == null)
                {
                    builder.Append(line);
                    builder.Append(fi.Name + ":nil,");
                }
                else if (fi.FieldType.Assembly == typeof(CPacket).Assembly)
                {
                    builder.Append(line);
                    builder.Append(fi.Name + ":{");
                    PacketDebug.GenPackage(fi, data);
                    builder.Append("},");
                }
                else if (fi.FieldType.IsArray)
                {
                    builder.Append(line);
                    builder.Append(fi.Name + ":[");
                    PacketDebug.GenArray(fi, data);
                    builder.Append("],");
                }
                else
                {
                    builder.Append(line);
                    builder.Append(fi.Name + ":" + fi.GetValue(data).ToString() + ",");
                }
            }
        }
        /// <summary>
        /// Arrays of packets are printed through Gen, with each non-null element in square brackets
        /// and null elements skipped. A single nested packet is printed only one level deep: its
        /// fields are written with ToString and are not walked further.
        /// </summary>
        protected static void GenPackage(FieldInfo fi, object data)
        {
            if (fi.FieldType.IsArray)
            {
                CPacket[] lists = (CPacket[])fi.GetValue(data);
                for (int i = 0; i < lists.Length; i++)
                {
                    if (lists[i] != null)
                    {
                        builder.Append(line);
                        builder.Append("[");
                        PacketDebug.Gen(lists[i]);
                        builder.Append("]");
                    }
                }
                return;
            }
            FieldInfo[] fields = fi.FieldType.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (FieldInfo item in fields)
            {
                // Each check re-reads the outer field to get the nested object, then reads the
                // inner field from it.
                if (item.GetValue(fi.GetValue(data)) == null)
                {
                    builder.Append(line);
                    builder.Append(item.Name + ":nil,");
                }
                else
                {
                    builder.Append(line);
                    if (item.GetType().Assembly == typeof(CPacket).Assembly)
                    {
                        GameDebug.LogError(item.Name);
                    }
                    builder.Append(item.Name + ":" + item.GetValue(fi.GetValue(data)).ToString() + ",");
                }
            }
        }

        protected static void GenArray(FieldInfo fi, object data)
        {
            Array arr = (Array)fi.GetValue(data);
            foreach (object ob in arr)
            {
                // Null elements become an empty entry, so the values 1, null, 3 print as "1,,3,".
                builder.Append(ob?.ToString() + ",");
            }
        }
    }
}
