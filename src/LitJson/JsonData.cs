/*
 * Adapts a generic enumerator of string-to-JsonData pairs to the non-generic IDictionaryEnumerator
 * shape, and holds per-type metadata: element type, dictionary flag and property map. The
 * enumerator forwards MoveNext and Reset to the wrapped enumerator and reads key and value from
 * its current pair, so it yields pairs in the wrapped source's order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

        public object Current {
            get { return Entry; }
        }

        public DictionaryEntry Entry {
            get {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                // Each read builds a new DictionaryEntry from the current pair, and Current
                // returns that same entry boxed.
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }

        public object Key {
            get { return list_enumerator.Current.Key; }
        }

        public object Value {
            get { return list_enumerator.Current.Value; }
        }

        public OrderedDictionaryEnumerator(
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }

        public bool MoveNext()
        {
            return list_enumerator.MoveNext();
        }

        public void Reset()
        {
            list_enumerator.Reset();
        }
    }

    internal struct ObjectMetadata
    {
        private Type element_type;
        private bool is_dictionary;
        private IDictionary<string, PropertyMetadata> properties;

        public Type ElementType {
            get {
                // An unset element type falls back to JsonData, so a default struct still reports
                // a usable type.
                if (element_type == null)
                    return typeof(JsonData);

                return element_type;
            }

            set { element_type = value; }
        }

        public bool IsDictionary {
            get { return is_dictionary; }
            set { is_dictionary = value; }
        }

        /// <summary>
        /// Stays null until assigned; a default struct has no property map.
        /// </summary>
        public IDictionary<string, PropertyMetadata> Properties {
            get { return properties; }
            set { properties = value; }
        }
    }
}
