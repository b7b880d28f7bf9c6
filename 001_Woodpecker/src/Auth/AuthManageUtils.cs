using System;
using System.Collections.Generic;
using System.Reflection;

namespace Woodpecker.Auth
{
    public class AuthManageUtils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 当前时间戳: milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetNowTimeStamp()
        {
            return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// 对象转字典: each public property and field of the object by name, its value as text
        /// (null as ""). A null object gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> TransObject2Dict(object obj)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (obj == null)
            {
                return dict;
            }
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    dict[property.Name] = property.GetValue(obj, null)?.ToString() ?? "";
                }
            }
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                dict[field.Name] = field.GetValue(obj)?.ToString() ?? "";
            }
            return dict;
        }
    }
}
