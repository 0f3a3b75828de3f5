using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace RENSANEX.Common.Data
{
    /// <summary>
    /// String-keyed dictionary of objects that keeps the order in which keys were added
    /// (SQL column lists are built from Keys). Reading a missing key throws KeyNotFoundException;
    /// this[key, objDefault] and ValueString answer for it instead.
    /// </summary>
    public class GeneralDictionary : OrderedDictionary
    {
        public object this[string key]
        {
            get
            {
                if (!Contains(key)) throw new KeyNotFoundException(key);
                return base[key];
            }
            set { base[key] = value; }
        }

        /// <summary>
        /// The value of the key, or objDefault when the key is absent.
        /// </summary>
        public object this[string key, object objDefault]
        {
            get { return Contains(key) ? base[key] : objDefault; }
        }

        public bool ContainsKey(string key)
        {
            return Contains(key);
        }

        /// <summary>
        /// The value as text; "" when the key is absent or its value is null.
        /// </summary>
        public string ValueString(string key)
        {
            object value = this[key, null];
            return value == null ? string.Empty : value.ToString();
        }
    }
}
