/*
 * Keeps a static table that maps keys to strings, parsed from "key=value" lines. Callers look icon
 * names up in it, and keys missing from the table give "toolIcon". setData must run before any
 * getValue call, since only setData creates the table. Repeated setData calls merge into the same
 * table.
 */
using System;
using UnityEngine;
using Proto;
using System.Collections;

namespace AssemblyCSharp
{
    public class ToolIconUtil
    {
        /// <summary>
        /// Shared by every caller and only ever added to; no code here removes entries.
        /// </summary>
        static Hashtable keyValue;
        static string _key;
        static string _value;
        static int index;

        public ToolIconUtil()
        {

        }

        public static void setData(string content)
        {
            if (keyValue == null)
            {
                keyValue = new Hashtable();
            }
            if (content.Trim().Length > 0)
            {
                content = content.Trim();
                string[] _arr = content.Split('\n');
                for (int i = 0, count = _arr.Length; i < count; i++)
                {
                    string item = _arr[i];
                    if (item.Trim().Length > 0)
                    {
                        // Splits at the first '=', so "a=b=c" gives key "a" and value "b=c"; lines
                        // without '=' are skipped.
                        index = item.IndexOf("=");
                        if (index >= 0)
                        {
                            // Only the whole content is trimmed, not each line, so a line " 5=x"
                            // stores the key " 5" with its space.
                            _key = item.Substring(0, index);
                            _value = item.Substring(index + 1);
                            // Removes the carriage return left by splitting CRLF text on '\n'.
                            _value = _value.Replace("\r", "");
                            // When a key repeats, the first value is kept and later ones are
                            // ignored.
                            if (!keyValue.ContainsKey(_key))
                            {
                                keyValue.Add(_key, _value);
                            }
                        }
                    }
                }
            }
            _key = "";
            _value = "";
        }

        public static string getValue(string key)
        {
            if (keyValue.ContainsKey(key))
            {
                return keyValue[key] as string;
            }
            else
            {
                return "toolIcon";
            }

        }

        /// <summary>
        /// The number is looked up as its decimal text, so 1001 reads the entry "1001".
        /// </summary>
        public static string getValue(int key)
        {
            return getValue(key.ToString());
        }
    }
}
