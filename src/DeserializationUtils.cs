using System;
using Newtonsoft.Json.Linq;

namespace Ace
{
    public static class DeserializationUtils
    {
        /// <summary>
        /// Convert a value to type T, while maintatining the data type.
        /// </summary>
        /// <typeparam name="T">The type to convert the value to</typeparam>
        /// <param name="value">The value to convert</param>
        /// <returns>Type T representing the value provided</returns>
        public static T ToObject<T>(object value)
        {
            // Null and any value that is not a JObject, including JArray or a primitive JValue,
            // yield default(T) instead of failing.
            if (value == null)
            {
                return default(T);
            }

            var jobject = value as JObject;
            return jobject == null ? default(T) : jobject.ToObject<T>();
        }
    }
}
