/*
 * Flattens a KeyValueItem list into one comma-separated string, made of either its keys or its
 * values.
 */
using PeltaLin.Domain.Objects;
using System;
using System.Collections.Generic;

namespace Woodpecker.Tools
{
    class GerenalTools
    {
        /// <summary>
        /// 从KeyValueItem列表中解析出所有的key作为一个string
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static String GetKeyInKeyValue(List<KeyValueItem> items)
        {
            String temp = "";
            foreach (KeyValueItem item in items)
            {
                // Every item, the last included, is followed by a comma: keys "a" and "b" give
                // "a,b,", and an empty list gives an empty string.
                temp += item.key + ",";
            }
            return temp;
        }
        /// <summary>
        /// 从KeyValueItem列表中解析出所有的value作为一个string
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static String GetValueInKeyValue(List<KeyValueItem> items)
        {
            String temp = "";
            foreach (KeyValueItem item in items)
            {
                // Uses the same trailing-comma format as the key variant, built from each value.
                temp += item.value + ",";
            }
            return temp;
        }
    }
}
