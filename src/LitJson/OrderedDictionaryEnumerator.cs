/*
 * Adapts a generic enumerator of string/JsonData pairs to the non-generic IDictionaryEnumerator
 * interface, so ordered entries can be walked like an IDictionary. Every member forwards to the
 * wrapped enumerator, and nothing is buffered.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
    class OrderedDictionaryEnumerator : IDictionaryEnumerator, IEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

        public OrderedDictionaryEnumerator(IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }

        public object Current
        {
            // Each read builds and boxes a fresh DictionaryEntry from the wrapped current pair.
            get { return Entry; }
        }

        public DictionaryEntry Entry
        {
            get {
                var current = list_enumerator.Current;
                return new DictionaryEntry(current.Key, current.Value);
            }
        }

        public object Key
        {
            get { return list_enumerator.Current.Key; }
        }

        public object Value
        {
            get { return list_enumerator.Current.Value; }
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
}
