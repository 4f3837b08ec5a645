using System;
using System.Runtime.Serialization;

namespace CompressedCookies
{
    /// <summary>
    /// Lets a cookie's value be read back only as strings, primitive values (numbers, bool, char),
    /// decimal, DateTime, TimeSpan and arrays of them. A client can send any bytes in a cookie, so
    /// any other type named in them is refused before an object of it is made.
    /// </summary>
    internal class CookieBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = assemblyName.StartsWith("mscorlib,") ? typeof(object).Assembly.GetType(typeName) : null;
            if (type != null && (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan)))
                return type;
            throw new SerializationException("A cookie may not hold a " + typeName);
        }
    }
}
