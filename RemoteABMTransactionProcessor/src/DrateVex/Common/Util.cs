/*
 * Small helpers for formatting dates, parsing numbers with fallbacks and converting between
 * strings and lists or key-value dictionaries. StringToDictionary and DictionaryToString form a
 * pair: one reads key=value lines separated by line breaks, and the other writes them joined by
 * carriage returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DrateVex.Common
{
    public static class Util
    {
        internal static string FormatDate(DateTime? dt)
        {
            if (!dt.HasValue)
                return "";
            return FormatDate(dt.Value);
        }

        public static string FormatDate(DateTime dt)
        {
            // Gives the day name, two-digit day, month abbreviation and two-digit year, as named
            // in the current culture.
            return dt.ToString("ddd dd-MMM-yy");
        }


        /// <summary>
        /// Null, blank or unparseable input returns defaultValue instead of throwing; parsing
        /// uses the current culture.
        /// </summary>
        public static double ParseNumber(string value, double defaultValue)
        {
            if (value == null) return defaultValue;
            try
            {
                return double.Parse(value.Trim());
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Follows the same fallback rules as the double overload; text with a decimal point such
        /// as "1.5" is not an integer and yields defaultValue.
        /// </summary>
        public static Int64 ParseNumber(string value, Int64 defaultValue)
        {
            if (value == null) return defaultValue;
            try
            {
                return Int64.Parse(value.Trim());
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static decimal ParseNumber(string value, decimal defaultValue)
        {
            if (value == null) return defaultValue;
            try
            {
                return decimal.Parse(value.Trim());
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }


        /// <summary>
        /// Reads every public static field of T through reflection, as for enum members. The
        /// argument only fills GetValue's instance slot, and a public static field of another type
        /// makes the cast throw.
        /// </summary>
        public static IEnumerable<T> GetValues<T>(T t)
        {
            List<T> tps = new List<T>();
            foreach (FieldInfo fi in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
                tps.Add((T)fi.GetValue(t));
            return tps;
        }

        public static Dictionary<string, string> StringToDictionary(string s)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(s))
                return d;

            // Splitting on both \r and \n handles either line ending; the empty pieces between
            // \r\n have no '=' and are skipped.
            var tk = s.Split('\n', '\r');
            foreach (var t in tk)
            {
                var i = t.IndexOf('=');
                // Requiring i > 0 skips lines without '=' or with an empty key. Only the first '='
                // splits, so "b=x=y" maps b to "x=y", and a later duplicate key, compared ignoring
                // case, overwrites the earlier one.
                if (i > 0)
                {
                    d[t.Substring(0,i)] = t.Substring(i + 1);
                }
            }
            return d;

        }

        public static string DictionaryToString(IDictionary<string, string> d)
        {
            string param = "";

            if (d == null)
                return param;

            // Pairs are joined by \r, which StringToDictionary reads back; {a:1, b:2} becomes
            // "a=1\rb=2".
            foreach (var k in d.Keys)
            {
                if (param != "")
                { param += "\r"; }
                param += k + "=" + d[k];
            }

            return param;
        }

        internal static string GetKeyValue(this IDictionary<string, string> dictionary, string key)
        {
            if (!dictionary.ContainsKey(key))
                return "";
            return dictionary[key];
        }

        public static IEnumerable<string> SplitInLine(string s)
        {
            // Empty pieces are dropped, so ";a;;b;" gives a and b.
            return s.Split(';').Where(t=>!string.IsNullOrEmpty(t));
        }

        public static string JoinInLine(IEnumerable<string> s)
        {
            return string.Join(";",s);
        }


        public struct Pair
        {
            public string first;
            public string second;
        }

        public static Pair SplitIntoTwo(this string value, string delimiter)
        {
            Pair pair = new Pair();
            pair.first = "";
            pair.second = "";

            // Splits at the first occurrence of the delimiter: "k:v:w" with ":" gives "k" and
            // "v:w". With no delimiter the whole value is first and second is empty.
            var x = value.IndexOf(delimiter);
            if (x >= 0)
            {
                pair.second = value.Substring(x + Math.Max(delimiter.Length, 1));
                pair.first = value.Substring(0, x);
            }
            else
            {
                pair.first = value;
            }
            return pair;
        }


        public static string CleanUpCommaValues(this string s)
        {
            // Commas and semicolons both separate. Pieces are trimmed and blanks are dropped, so "
            // a, ;b,," becomes "a,b", and null becomes an empty string.
            return string.Join(",", (s ?? "").Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim()).Where(t => !string.IsNullOrWhiteSpace(t)));
        }

        /// <summary>
        /// Create the uniqueness to a itemcode line item based on the warehouse
        /// </summary>
        public static string CreateItemCodeWarehouseGroupKey(string itemCode, string warehouse)
        {
            return "#"+(itemCode + "_" + warehouse).GetHashCode().ToString();
        }
    }
}
