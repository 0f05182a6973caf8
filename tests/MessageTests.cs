using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class MessageTests
{
    private static readonly string[] NAMESPACES = { "Logic", "Shop", "Task", "chat.proto", "lockstep.proto" };

    private int m_nNext;

    /// <summary>
    /// Fills (a_bCheck false) or checks every ProtoMember of a message: each settable scalar gets
    /// a distinct value, each message member and list one filled element. Both modes make the same
    /// values in the same order.
    /// </summary>
    private void _Walk(object a_msg, bool a_bCheck, int a_nDepth)
    {
        foreach (PropertyInfo p in a_msg.GetType().GetProperties())
        {
            if (p.GetCustomAttribute<ProtoBuf.ProtoMemberAttribute>() == null)
                continue;
            Type t = p.PropertyType;
            string strName = a_msg.GetType().FullName + "." + p.Name;
            bool bList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (!bList && p.GetSetMethod() == null)
                continue;
            Type itemType = bList ? t.GetGenericArguments()[0] : t;
            bool bMessage = itemType.GetCustomAttribute<ProtoBuf.ProtoContractAttribute>() != null && !itemType.IsEnum;
            if (bMessage && a_nDepth >= 3)
                continue;
            object value = bMessage ? null : _Value(itemType);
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
            {
                value = Activator.CreateInstance(itemType);
                _Walk(value, false, a_nDepth + 1);
            }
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
        if (a_type == typeof(uint)) return (uint)n;
        if (a_type == typeof(long)) return n * 10000000000L;
        if (a_type == typeof(ulong)) return (ulong)n * 10000000000UL;
        if (a_type == typeof(float)) return n + 0.5f;
        if (a_type == typeof(double)) return n + 0.25;
        if (a_type == typeof(bool)) return true;
        if (a_type == typeof(string)) return "s" + n;
        if (a_type == typeof(byte[])) return new byte[] { (byte)n, 1 };
        if (a_type.IsEnum) return Enum.GetValues(a_type).Cast<object>().Last();
        if (a_type.IsArray)
        {
            Array array = Array.CreateInstance(a_type.GetElementType(), 1);
            array.SetValue(_Value(a_type.GetElementType()), 0);
            return array;
        }
        throw new NotSupportedException(a_type.FullName);
    }

    [Fact]
    public void EveryMessage_RoundTripsThroughCSPacketWithFieldsSet()
    {
        Type[] types = typeof(Logic.Cmd).Assembly.GetTypes()
            .Where(t => t.IsClass && NAMESPACES.Contains(t.Namespace) && t.GetCustomAttribute<ProtoBuf.ProtoContractAttribute>() != null)
            .ToArray();
        Assert.True(types.Length > 60, types.Length.ToString());
        MethodInfo deserialize = typeof(cs.CSPacket).GetMethod("Deserialize");
        foreach (Type type in types)
        {
            object msg = Activator.CreateInstance(type);
            m_nNext = 0;
            _Walk(msg, false, 0);
            byte[] data = cs.CSPacket.Serialize(msg);
            object back = deserialize.MakeGenericMethod(type).Invoke(null, new object[] { data, 0, data.Length });
            m_nNext = 0;
            _Walk(back, true, 0);
        }
    }
}
