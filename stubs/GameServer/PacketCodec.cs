// Stand-in for the game server: packets are encoded with the project's own ByteBuf (NWrite*) in the order the
// packet class's read(ByteBuf) reads them, and what the client sends is decoded by the order of its write(ByteBuf).
// Both orders are found by walking the IL of those methods.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Assets.Scripts;
using Newtonsoft.Json.Linq;
using Emit = System.Reflection.Emit;

namespace GameServer
{
    public enum FieldKind { Int, Long, Bool, String, IntS, LongS, BoolS, StringS, Object, ObjectS }

    /// <summary>One NRead*/NWrite* call: its kind, the field it stores to or loads from (null: a local), the nested type.</summary>
    public class FieldStep
    {
        public FieldKind Kind;
        public string Name;
        public Type Child;
    }

    /// <summary>What the client sent in one frame.</summary>
    public class ReceivedPacket
    {
        public int Cmd;
        public string Packet;
        public byte[] Body;
        public Dictionary<string, object> Fields = new Dictionary<string, object>();

        public override string ToString()
        {
            return Cmd + " " + (Packet ?? "?") + " " + Newtonsoft.Json.JsonConvert.SerializeObject(Fields);
        }
    }

    public static class PacketCodec
    {
        public static readonly Assembly Game = typeof(ByteBuf).Assembly;
        static readonly Dictionary<Type, List<FieldStep>> readPlans = new Dictionary<Type, List<FieldStep>>();
        static readonly Dictionary<Type, List<FieldStep>> writePlans = new Dictionary<Type, List<FieldStep>>();
        static Dictionary<int, List<Type>> clientPackets;
        static Type[] types;

        static Type[] Types()
        {
            if (types == null)
            {
                try { types = Game.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            }
            return types;
        }

        /// <summary>The project's packet class by full or simple name (a CPacket subclass first).</summary>
        public static Type FindPacket(string name, Action<string> warn = null)
        {
            var all = Types().Where(t => typeof(CValue).IsAssignableFrom(t));
            var exact = all.FirstOrDefault(t => t.FullName == name);
            if (exact != null) return exact;
            var named = all.Where(t => t.Name == name).OrderBy(t => typeof(CPacket).IsAssignableFrom(t) ? 0 : 1).ToList();
            if (named.Count > 1 && warn != null)
                warn("packet name " + name + " is ambiguous (" + string.Join(", ", named.Select(t => t.FullName)) + "), using " + named[0].FullName);
            return named.FirstOrDefault();
        }

        #region IL
        struct Instr { public Emit.OpCode Op; public long Arg; }

        static readonly Dictionary<short, Emit.OpCode> opcodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (Emit.OpCode)f.GetValue(null)).ToDictionary(o => o.Value);

        static List<Instr> Decode(MethodBase m)
        {
            var list = new List<Instr>();
            var il = m.GetMethodBody()?.GetILAsByteArray();
            if (il == null) return list;
            int p = 0;
            while (p < il.Length)
            {
                short code = il[p++];
                if (code == 0xFE) code = (short)(0xFE00 | il[p++]);
                Emit.OpCode op;
                if (!opcodes.TryGetValue(code, out op)) break;
                long arg = 0;
                switch (op.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineI: arg = (sbyte)il[p]; p += 1; break;
                    case OperandType.ShortInlineBrTarget:
                    case OperandType.ShortInlineVar: arg = il[p]; p += 1; break;
                    case OperandType.InlineVar: arg = BitConverter.ToInt16(il, p); p += 2; break;
                    case OperandType.InlineI8:
                    case OperandType.InlineR: arg = BitConverter.ToInt64(il, p); p += 8; break;
                    case OperandType.InlineSwitch: p += 4 + 4 * BitConverter.ToInt32(il, p); break;
                    default: arg = BitConverter.ToInt32(il, p); p += 4; break;
                }
                list.Add(new Instr { Op = op, Arg = arg });
            }
            return list;
        }

        static Type[] TypeArgs(MethodBase m) { return m.DeclaringType != null && m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null; }
        static Type[] MethodArgs(MethodBase m) { return m.IsGenericMethod ? m.GetGenericArguments() : null; }

        static MethodBase Method(MethodBase ctx, Instr i)
        {
            if (i.Op != OpCodes.Call && i.Op != OpCodes.Callvirt) return null;
            try { return ctx.Module.ResolveMethod((int)i.Arg, TypeArgs(ctx), MethodArgs(ctx)); }
            catch (Exception) { return null; }
        }

        static FieldInfo Field(MethodBase ctx, Instr i)
        {
            try { return ctx.Module.ResolveField((int)i.Arg, TypeArgs(ctx), MethodArgs(ctx)); }
            catch (Exception) { return null; }
        }

        /// <summary>A call into the packet's own class hierarchy that takes the ByteBuf (base.read(buf), helpers).</summary>
        static MethodBase Helper(Type packet, MethodBase callee, Instr i)
        {
            var mi = callee as MethodInfo;
            if (mi == null || mi.DeclaringType == null || !mi.DeclaringType.IsAssignableFrom(packet)
                || !mi.GetParameters().Any(p => p.ParameterType == typeof(ByteBuf)))
                return null;
            if (i.Op != OpCodes.Callvirt || !mi.IsVirtual) return mi;
            var ps = mi.GetParameters().Select(p => p.ParameterType).ToArray();
            for (var t = packet; t != null; t = t.BaseType)
            {
                var o = t.GetMethod(mi.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, ps, null);
                if (o != null && o.GetBaseDefinition() == mi.GetBaseDefinition()) return o;
            }
            return mi;
        }

        static FieldKind? KindOf(string name)
        {
            FieldKind k;
            return Enum.TryParse(name.Substring(name.StartsWith("NRead") ? 5 : 6), out k) ? k : (FieldKind?)null;
        }

        /// <summary>Each ByteBuf.NRead* call in read() is the next field; the stfld or setter after it names it.</summary>
        static void WalkRead(MethodBase m, Type packet, List<FieldStep> steps, int depth)
        {
            var code = Decode(m);
            for (int n = 0; n < code.Count; n++)
            {
                var callee = Method(m, code[n]);
                if (callee == null) continue;
                FieldKind? kind = callee.DeclaringType == typeof(ByteBuf) && callee.Name.StartsWith("NRead") ? KindOf(callee.Name) : null;
                if (kind != null)
                {
                    var step = new FieldStep { Kind = kind.Value, Child = callee.IsGenericMethod ? callee.GetGenericArguments()[0] : null };
                    int j = n + 1;
                    while (j < code.Count && (code[j].Op.Name.StartsWith("conv") || code[j].Op == OpCodes.Nop || code[j].Op == OpCodes.Castclass)) j++;
                    if (j < code.Count && (code[j].Op == OpCodes.Stfld || code[j].Op == OpCodes.Stsfld))
                        step.Name = Field(m, code[j])?.Name;
                    else if (j < code.Count && Method(m, code[j]) is MethodInfo setter && setter.Name.StartsWith("set_"))
                        step.Name = setter.Name.Substring(4);
                    steps.Add(step);
                    continue;
                }
                var helper = depth < 8 ? Helper(packet, callee, code[n]) : null;
                if (helper != null) WalkRead(helper, packet, steps, depth + 1);
            }
        }

        /// <summary>Each ByteBuf.NWrite* call in write() is the next field; the last ldfld or getter before it names it.</summary>
        static void WalkWrite(MethodBase m, Type packet, List<FieldStep> steps, int depth)
        {
            var code = Decode(m);
            string last = null;
            for (int n = 0; n < code.Count; n++)
            {
                if (code[n].Op == OpCodes.Ldfld || code[n].Op == OpCodes.Ldsfld) { last = Field(m, code[n])?.Name; continue; }
                var callee = Method(m, code[n]);
                if (callee == null) continue;
                FieldKind? kind = callee.DeclaringType == typeof(ByteBuf) && callee.Name.StartsWith("NWrite") ? KindOf(callee.Name) : null;
                if (kind != null)
                {
                    steps.Add(new FieldStep { Kind = kind.Value, Name = last });
                    last = null;
                    continue;
                }
                if (callee.Name.StartsWith("get_")) { last = callee.Name.Substring(4); continue; }
                var helper = depth < 8 ? Helper(packet, callee, code[n]) : null;
                if (helper != null) WalkWrite(helper, packet, steps, depth + 1);
            }
        }

        public static List<FieldStep> ReadPlan(Type t)
        {
            lock (readPlans)
            {
                List<FieldStep> plan;
                if (!readPlans.TryGetValue(t, out plan))
                {
                    plan = new List<FieldStep>();
                    var read = t.GetMethod("read", new[] { typeof(ByteBuf) });
                    if (read != null) WalkRead(read, t, plan, 0);
                    readPlans[t] = plan;
                }
                return plan;
            }
        }

        public static List<FieldStep> WritePlan(Type t)
        {
            lock (writePlans)
            {
                List<FieldStep> plan;
                if (!writePlans.TryGetValue(t, out plan))
                {
                    plan = new List<FieldStep>();
                    var write = t.GetMethod("write", new[] { typeof(ByteBuf) });
                    if (write != null) WalkWrite(write, t, plan, 0);
                    writePlans[t] = plan;
                }
                return plan;
            }
        }

        /// <summary>The cmd a parameterless constructor stores in CPacket.cmd (through base constructors too).</summary>
        static int? CtorCmd(MethodBase ctor, Type t, int depth)
        {
            int? result = null, lastConst = null;
            foreach (var i in Decode(ctor))
            {
                var op = i.Op;
                if (op.Value >= OpCodes.Ldc_I4_M1.Value && op.Value <= OpCodes.Ldc_I4_8.Value) lastConst = op.Value - OpCodes.Ldc_I4_0.Value;
                else if (op == OpCodes.Ldc_I4_S || op == OpCodes.Ldc_I4) lastConst = (int)i.Arg;
                else if (op == OpCodes.Stfld)
                {
                    var f = Field(ctor, i);
                    if (f != null && f.Name == "cmd" && f.DeclaringType == typeof(CPacket)) result = lastConst;
                }
                else if (op == OpCodes.Call && depth < 8)
                {
                    var c = Method(ctor, i) as ConstructorInfo;
                    if (c != null && c.DeclaringType != t && c.DeclaringType.IsAssignableFrom(t) && c.GetParameters().Length == 0)
                        result = CtorCmd(c, t, depth + 1) ?? result;
                }
                else if (op != OpCodes.Ldarg_0 && op != OpCodes.Nop) lastConst = null;
            }
            return result;
        }

        static bool Overrides(Type t)
        {
            var w = t.GetMethod("write", new[] { typeof(ByteBuf) });
            return w != null && w.DeclaringType != typeof(CValue) && w.DeclaringType != typeof(CPacket);
        }

        /// <summary>Client packet classes for a cmd: a parameterless constructor sets it; those that override write(ByteBuf) first.</summary>
        public static List<Type> ClientPackets(int cmd)
        {
            lock (writePlans)
            {
                if (clientPackets == null)
                {
                    var map = new Dictionary<int, List<Type>>();
                    foreach (var t in Types().OrderBy(t => t.FullName))
                    {
                        if (!typeof(CPacket).IsAssignableFrom(t) || t.IsAbstract || t.ContainsGenericParameters) continue;
                        var ctor = t.GetConstructor(Type.EmptyTypes);
                        var write = t.GetMethod("write", new[] { typeof(ByteBuf) });
                        if (ctor == null || write == null) continue;
                        int? c = CtorCmd(ctor, t, 0);
                        if (c == null) continue;
                        List<Type> list;
                        if (!map.TryGetValue(c.Value, out list)) map[c.Value] = list = new List<Type>();
                        list.Add(t);
                    }
                    clientPackets = map;
                }
            }
            List<Type> found;
            if (!clientPackets.TryGetValue(cmd, out found)) return new List<Type>();
            // Classes that write the N encoding first (the live protocol is N only), then other writers, then bare cmds.
            return found.OrderBy(t => WritePlan(t).Count > 0 ? 0 : Overrides(t) ? 1 : 2).ToList();
        }
        #endregion

        #region Encoding
        static ByteBuf NewBuf()
        {
            var ms = new MemoryStream();
            var b = new ByteBuf();
            b.reset(new BWriter(ms), new BReader(ms));
            return b;
        }

        /// <summary>A whole frame: [u16 size][u16 cmd][body], little-endian, size = 2 + body length.</summary>
        public static byte[] Frame(int cmd, string packet, JObject fields, Action<string> warn)
        {
            var b = NewBuf();
            b.writeInt(0);
            b.index = 1;
            if (!string.IsNullOrEmpty(packet))
            {
                var t = FindPacket(packet, warn);
                if (t == null) throw new ArgumentException("no packet class named " + packet);
                WriteFields(b, t, fields, warn);
            }
            int len = b.writerLength;
            b.writeShort(0, (short)(len - 2));
            b.writeShort(2, (short)cmd);
            return b.getWriterBytes(len);
        }

        /// <summary>A nested object's body: its own fields numbered from 1, no head.</summary>
        static byte[] Body(Type t, JToken fields, Action<string> warn)
        {
            var b = NewBuf();
            b.index = 1;
            WriteFields(b, t, fields as JObject, warn);
            return b.getWriterBytes(b.writerLength);
        }

        static void Delimited(ByteBuf b, int field, byte[] body)
        {
            b.writeByte((field << 3) | 2);
            for (uint v = (uint)body.Length; ; v >>= 7)
            {
                if (v < 0x80) { b.writeByte((int)v); break; }
                b.writeByte((int)(v & 0x7f | 0x80));
            }
            b._writeBytes(body, 0, body.Length);
        }

        /// <summary>The fields in read() order; the index arithmetic mirrors ByteBuf's NRead* methods.</summary>
        static void WriteFields(ByteBuf b, Type t, JObject fields, Action<string> warn)
        {
            var used = new HashSet<string>();
            int pos = 0;
            foreach (var s in ReadPlan(t))
            {
                pos++;
                JToken v = null;
                if (fields != null)
                {
                    if (s.Name != null && fields.TryGetValue(s.Name, out v)) used.Add(s.Name);
                    else if (fields.TryGetValue("#" + pos, out v)) used.Add("#" + pos);
                }
                int n = b.index;
                if (v == null || v.Type == JTokenType.Null) { b.index += 1; continue; }
                if (n > 15 && warn != null)
                    warn(t.Name + "." + (s.Name ?? "#" + pos) + " is field " + n + ": the client reads one-byte tags (fields 1..15)");
                var items = v as JArray ?? new JArray(v);
                switch (s.Kind)
                {
                    case FieldKind.Int: b.NWriteInt(Int(v)); break;
                    case FieldKind.Long: b.NWriteLong(Long(v)); break;
                    case FieldKind.Bool: b.NWriteBool(Bool(v)); break;
                    case FieldKind.String:
                        if (Str(v) == "") { Delimited(b, n, new byte[0]); b.index = n + 1; }
                        else b.NWriteString(Str(v));
                        break;
                    case FieldKind.IntS: b.NWriteIntS(items.Select(Int).ToArray()); break;
                    case FieldKind.LongS:
                        foreach (var e in items) { b.index = n; b.NWriteLong(Long(e)); }
                        b.index = n + 1;
                        break;
                    case FieldKind.BoolS:
                        foreach (var e in items) { b.index = n; b.NWriteBool(Bool(e)); }
                        b.index = n + 1;
                        break;
                    case FieldKind.StringS:
                        foreach (var e in items) Delimited(b, n, Encoding.UTF8.GetBytes(Str(e)));
                        b.index = n + 1;
                        break;
                    case FieldKind.Object:
                        Delimited(b, n, Body(s.Child, v, warn));
                        b.index = n + 1;
                        break;
                    case FieldKind.ObjectS:
                        foreach (var e in items) Delimited(b, n, Body(s.Child, e, warn));
                        b.index = n + 1;
                        break;
                }
            }
            if (fields != null && warn != null)
                foreach (var p in fields.Properties())
                    if (!used.Contains(p.Name)) warn(t.Name + " has no read of '" + p.Name + "' (not sent)");
        }

        static string Str(JToken v) { return v.Type == JTokenType.String ? (string)v : v.ToString(Newtonsoft.Json.Formatting.None); }
        static long Long(JToken v)
        {
            if (v.Type == JTokenType.Boolean) return (bool)v ? 1 : 0;
            return v.Type == JTokenType.String ? long.Parse((string)v, CultureInfo.InvariantCulture) : (long)v;
        }
        static int Int(JToken v) { return unchecked((int)Long(v)); }
        static bool Bool(JToken v)
        {
            if (v.Type == JTokenType.Boolean) return (bool)v;
            return v.Type == JTokenType.String ? (string)v == "true" || (string)v == "1" : Long(v) != 0;
        }
        #endregion

        #region Decoding
        static ulong Varint(byte[] d, ref int p)
        {
            ulong r = 0;
            for (int shift = 0; p < d.Length && shift < 64; shift += 7)
            {
                byte x = d[p++];
                r |= (ulong)(x & 0x7f) << shift;
                if ((x & 0x80) == 0) break;
            }
            return r;
        }

        /// <summary>Fields of a client frame: named by the write() order of the class that sends this cmd, else "#n".</summary>
        public static ReceivedPacket DecodeClient(int cmd, byte[] body)
        {
            var rp = new ReceivedPacket { Cmd = cmd, Body = body };
            var candidates = ClientPackets(cmd);
            var names = new Dictionary<int, FieldStep>();
            if (candidates.Count > 0)
            {
                rp.Packet = string.Join("|", candidates.Where(c => WritePlan(c).Count > 0 || c == candidates[0]).Select(c => c.Name));
                if (body.Length > 0 && !Overrides(candidates[0])) rp.Packet = null; // a body no class here writes
                int no = 1;
                foreach (var s in WritePlan(candidates[0]))
                {
                    if (s.Kind == FieldKind.StringS || s.Kind == FieldKind.Object || s.Kind == FieldKind.ObjectS) continue; // empty in ByteBuf
                    names[no++] = s;
                }
            }
            int pos = 0;
            while (pos < body.Length)
            {
                ulong tag = Varint(body, ref pos);
                int field = (int)(tag >> 3), wire = (int)(tag & 7);
                object value;
                if (wire == 0) value = (long)Varint(body, ref pos);
                else if (wire == 2)
                {
                    int len = (int)Varint(body, ref pos);
                    if (len < 0 || pos + len > body.Length) { rp.Fields["#error"] = "length past the end"; break; }
                    // A length-delimited value is always decoded as UTF-8 text, so bytes, a nested
                    // message or a packed repeated field, which protobuf also sends with wire type
                    // 2, show up as a string rather than as their parts.
                    value = Encoding.UTF8.GetString(body, pos, len);
                    pos += len;
                }
                else if (wire == 1 && pos + 8 <= body.Length) { value = BitConverter.ToInt64(body, pos); pos += 8; }
                else if (wire == 5 && pos + 4 <= body.Length) { value = BitConverter.ToInt32(body, pos); pos += 4; }
                else { rp.Fields["#error"] = "wire type " + wire; break; }

                FieldStep step;
                string key = "#" + field;
                if (names.TryGetValue(field, out step))
                {
                    if (step.Name != null) key = step.Name;
                    if (value is long l && (step.Kind == FieldKind.Int || step.Kind == FieldKind.IntS)) value = unchecked((int)l);
                    else if (value is long l2 && step.Kind == FieldKind.Bool) value = l2 != 0;
                }
                object old;
                if (!rp.Fields.TryGetValue(key, out old)) rp.Fields[key] = value;
                else if (old is List<object> list) list.Add(value);
                else rp.Fields[key] = new List<object> { old, value };
            }
            return rp;
        }
        #endregion
    }
}
