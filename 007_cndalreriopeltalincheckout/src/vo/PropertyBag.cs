/*
 * Stores named values in a string-keyed dictionary and, separately, builds a match-key string made
 * of key=data; segments. putMatchData flattens data to text and appends its segment once,
 * removeMatchData deletes a segment by its text, and getMatchKey returns the joined string. merge
 * copies PropertyMergeData entries from another bag, unioning their Data when a key already
 * exists.
 */
using PosCheckout;
using System;
using System.Collections.Generic;
using System.Text;

namespace cn.dalrerio.peltalin.checkout.vo
{

    [Serializable]
    public sealed class PropertyBag
    {
        private readonly IDictionary<string, object> bag = new Dictionary<string, object>();
        /// <summary>
        /// Changes only through putMatchData and removeMatchData; merge leaves it untouched.
        /// </summary>
        private string matchKey = string.Empty;

        public bool hasProperty(string name)
        {
            return bag.ContainsKey(name);
        }

        public void removeProperty(string name)
        {
            bag.Remove(name);
        }

        /// <summary>
        /// Returns null both for a missing name and for a name stored with a null value; use
        /// hasProperty to tell them apart.
        /// </summary>
        public object getProperty(string name)
        {
            object val;
            if (bag.TryGetValue(name, out val))
            {
                return val;
            }
            return null;
        }

        public object getProperty(string name, object defaultValue)
        {
            object val;
            if (bag.TryGetValue(name, out val))
            {
                return val;
            }
            return defaultValue;
        }

        public void putProperty(string name, object value)
        {
            bag[name] = value;
        }

        public override string ToString()
        {
            return bag.ToString();
        }

        /// <summary>
        /// Hands out the live dictionary, so changes made through it change this bag.
        /// </summary>
        public IDictionary<string, object> toMap()
        {
            return bag;
        }

        /// <summary>
        /// Null data is ignored. A string is used as-is. Any other enumerable has each element
        /// converted by setMatchData and concatenated with no separator, and anything else is
        /// converted once. Example: key "c" with data [12, 34] gives "c=1234;". An empty result
        /// adds nothing, and a segment already contained in matchKey is not appended again.
        /// </summary>
        public void putMatchData(string key, object data)
        {
            if (data == null)
                return;

            StringBuilder builder = new StringBuilder();
            if (data is string)
            {
                builder.Append(data);
            }
            else if (data is System.Collections.IEnumerable)
            {
                System.Collections.IEnumerable enumerable = (System.Collections.IEnumerable)data;
                foreach (object d in enumerable)
                {
                    setMatchData(d, builder);
                }
            }
            else
            {
                setMatchData(data, builder);
            }
            string matchData = builder.ToString();

            if (string.IsNullOrEmpty(matchData))
                return;
            string matchKeyStr = buildMatchData(key, matchData);
            if (!matchKey.Contains(matchKeyStr))
            {
                matchKey += matchKeyStr;
            }
        }

        private void setMatchData(object data, StringBuilder target)
        {
            if (data == null || target == null)
                return;

            if (data is ICheckoutKey)
            {
                target.Append(((ICheckoutKey)data).ToMatchData());
            }
            else
            {
                target.Append(data);
            }
        }

        /// <summary>
        /// Builds the segment from data's own ToString, without putMatchData's ICheckoutKey or
        /// enumerable handling. It then removes every occurrence of that segment, so the text must
        /// equal what putMatchData appended for anything to be removed.
        /// </summary>
        public void removeMatchData(string key, object data)
        {
            if (data == null || "".Equals(data))
                return;

            string matchKeyStr = buildMatchData(key, data);

            matchKey = matchKey.Replace(matchKeyStr, "");
        }

        private string buildMatchData(string key, object data)
        {
            return key + "=" + data + ";";
        }

        public string getMatchKey()
        {
            return matchKey;
        }

        public void merge(PropertyBag mergePro)
        {

            // Merging a bag into itself returns at once.
            if (this.Equals(mergePro))
                return;

            foreach (KeyValuePair<string, object> item in mergePro.bag)
            {
                if (item.Value == null)
                {
                    continue;
                }
                // Only PropertyMergeData values are merged; other values and nulls in mergePro are
                // skipped.
                if (!(item.Value is PropertyMergeData))
                {
                    continue;
                }

                object exist;

                if (bag.TryGetValue(item.Key, out exist))
                {
                    PropertyMergeData existData = (PropertyMergeData)exist;

                    foreach (object valueItem in ((PropertyMergeData)item.Value).Data)
                    {
                        if (!existData.Data.Contains(valueItem))
                        {
                            existData.addInfo(valueItem);
                        }
                    }
                }
                else
                {
                    // A new key takes the same PropertyMergeData object, not a copy. Later merges
                    // into this key therefore also change the object held by mergePro.
                    bag[item.Key] = item.Value;
                }
            }
        }


    }
}
