/*
 * Round-trips every ProtoContract class of the listed namespaces through CSPacket serialization
 * with all of its fields set. _Walk runs twice per type, with the counter reset to zero before
 * each run. The first run fills a new instance with values from _Value. The second compares the
 * deserialized copy against the same values, made again in the same order. Nested messages are
 * followed down to depth 3, and list members get one element each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using Xunit;

public class MessageTests
{
    /// <summary>
    /// Sequence counter for _Value; resetting it before each pass makes the fill and check passes
    /// produce identical values.
    /// </summary>
    private int m_nNext;

    // Fills (or checks) every ProtoMember: a distinct value per scalar, one filled element per
    // message member or list; both modes make the same values in the same order.
    private void _Walk(object a_msg, bool a_bCheck, int a_nDepth)
    {
        foreach (PropertyInfo p in a_msg.GetType().GetProperties())
        {
            Type t = p.PropertyType;
            bool bList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            // Lists are filled through Add on the existing instance, so they need no setter but
            // must already be non-null after construction.
            if (p.GetCustomAttribute<ProtoMemberAttribute>() == null || (!bList && p.GetSetMethod() == null))
                continue;
            Type itemType = bList ? t.GetGenericArguments()[0] : t;
            bool bMessage = itemType.GetCustomAttribute<ProtoContractAttribute>() != null;
            // Caps recursion so message types that contain themselves terminate; the skip happens
            // in both passes, which keeps the counter aligned.
            if (bMessage && a_nDepth >= 3)
                continue;
            // In check mode the value is still made, so the counter advances exactly as it did in
            // the fill pass.
            object value = bMessage ? Activator.CreateInstance(itemType) : _Value(itemType);
            string strName = a_msg.GetType().FullName + "." + p.Name;
            if (a_bCheck)
            {
                object actual = p.GetValue(a_msg);
                if (bList)
                {
                    Assert.True(((IList)actual).Count == 1, strName);
                    actual = ((IList)actual)[0];
                }
                Assert.True(actual != null, strName);
                if (bMessage)
                    _Walk(actual, true, a_nDepth + 1);
                else
                    Assert.True(value is Array a ? a.Cast<object>().SequenceEqual(((Array)actual).Cast<object>()) : value.Equals(actual), strName);
                continue;
            }
            if (bMessage)
                _Walk(value, false, a_nDepth + 1);
            if (bList)
                ((IList)p.GetValue(a_msg)).Add(value);
            else
                p.SetValue(a_msg, value);
        }
    }

    private object _Value(Type a_type)
    {
        int n = ++m_nNext;
        if (a_type == typeof(int)) return n;
        // Scaling by 10^10 puts values outside the int range, e.g. n = 2 gives 20000000000.
        if (a_type == typeof(long)) return n * 10000000000L;
        if (a_type == typeof(bool)) return true;
        if (a_type == typeof(string)) return "s" + n;
        if (a_type == typeof(int[])) return new[] { n, 1 };
        // A field of any other type fails the test until a case is added here.
        throw new NotSupportedException(a_type.FullName);
    }

    [Fact]
    public void EveryMessage_RoundTripsThroughCSPacketWithFieldsSet()
    {
        string[] namespaces = { "Logic", "Shop", "Task", "chat.proto", "lockstep.proto" };
        Type[] types = typeof(Logic.Cmd).Assembly.GetTypes()
            .Where(t => t.IsClass && namespaces.Contains(t.Namespace) && t.GetCustomAttribute<ProtoContractAttribute>() != null).ToArray();
        // The lower bound keeps a wrong namespace filter from passing with few or no types.
        Assert.True(types.Length > 60, types.Length.ToString());
        // Deserialize is generic, so it is bound per type with MakeGenericMethod at runtime.
        MethodInfo deserialize = typeof(cs.CSPacket).GetMethod("Deserialize");
        foreach (Type type in types)
        {
            object msg = Activator.CreateInstance(type);
            m_nNext = 0;
            _Walk(msg, false, 0);
            byte[] data = cs.CSPacket.Serialize(msg);
            m_nNext = 0;
            _Walk(deserialize.MakeGenericMethod(type).Invoke(null, new object[] { data, 0, data.Length }), true, 0);
        }
    }
}
