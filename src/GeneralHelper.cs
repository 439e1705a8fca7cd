/*
 * Helpers for joining string lists and for converting, parsing and listing enumeration values.
 * ConvertEnumToEnum first matches the source value to the target type by member name through
 * GetEnumName and TryParseEnum, ignoring case. When no name matches, it falls back to the numeric
 * value.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems
{
    public static class GeneralHelper
    {

        public static string ToShortNames(this List<string> shortNameList)
        {
            // For ["A","B"], the text is "A, B, " before trimming and "A, B" after. A null or
            // empty list gives an empty string.
            return (shortNameList != null && shortNameList.Count > 0 ? shortNameList.Aggregate(string.Empty, (current, item) => current + item + ", ") : string.Empty).TrimEnd(new char[] { ',', ' ' });
        }

        public static T ConvertEnumToEnum<T>(object sourceEnumValue)
        where T : struct
        {
            // The struct constraint still admits non-enum types, so this is checked at run time.
            if (typeof(T).IsEnum == false)
                throw new Exception("Missing enumerations.");

            try
            {
                T parsedEnum = default(T);
                if (TryParseEnum(GetEnumName(sourceEnumValue), out parsedEnum))
                    return parsedEnum;
                else
                {
                    // The numeric fallback can yield a value with no named member in T.
                    parsedEnum = (T)Enum.ToObject(typeof(T), sourceEnumValue);
                    return parsedEnum;
                }
            }
            catch
            {
                // Any failure inside the try is replaced by this message naming both types.
                throw new Exception("Error converting enumeration " + sourceEnumValue.GetType().ToString() + " to enumeration " + typeof(T).ToString());
            }
        }

        public static T ParseEnum<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static bool TryParseEnum<T>(string value, out T parsedEnum) where T : struct
        {
            parsedEnum = default(T);
            return Enum.TryParse<T>(value, true, out parsedEnum);
        }

        public static string GetEnumName(object value)
        {
            return Enum.GetName(value.GetType(), value);
        }

        public static List<T> GetEnumValues<T>()
        {
            // Throws if T is not an enumeration type.
            var values = Enum.GetValues(typeof(T));
            var enumValues = new List<T>();
            enumValues.AddRange(values.Cast<T>());
            return enumValues;
        }
    }
}
