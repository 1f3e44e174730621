/*
 * Generic list-backed collection of rules that supports only adding and enumerating; it exposes no
 * removal, indexing or count. Enumeration follows insertion order.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

namespace EmailSignatures.Common
{
    public class RulesContainerBase<T> : IEnumerable<T> where T : Rule
    {
        private readonly List<T> m_data = new List<T>();

        public RulesContainerBase()
        {
        }

        /// <summary>
        /// The sequence is enumerated at once and its items copied in; a null sequence makes
        /// List.AddRange throw ArgumentNullException.
        /// </summary>
        public RulesContainerBase(IEnumerable<T> rules)
        {
            m_data.AddRange(rules);
        }

        public void Add(T rule)
        {
            m_data.Add(rule);
        }

        public void AddRange(IEnumerable<T> rules)
        {
            m_data.AddRange(rules);
        }

        /// <summary>
        /// Changing the list through Add or AddRange during enumeration makes the enumerator throw
        /// on its next move.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }
    }
}
