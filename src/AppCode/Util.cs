/*
 * Converts value to T by running its ToString() text through T's TypeDescriptor converter; any
 * exception, including one from a null value, yields default(T).
 */
using System;
using System.ComponentModel;

namespace ralvenia.AppCode
{
    public static class Util
    {
        public static T Parse<T>(object value)
        {
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(value.ToString());
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
