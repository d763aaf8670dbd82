/*
 * Implements IRecipientsCollection and enumeration by forwarding each member to a private List of
 * IEmailPerson. Items keep insertion order, and duplicates are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace Agent.Shared
{
    public class CRecipientsCollection : IRecipientsCollection, IEnumerable<IEmailPerson>
    {
        public void Add(IEmailPerson item)
        {
            m_recips.Add(item);
        }

        public void Clear()
        {
            m_recips.Clear();
        }

        /// <summary>
        /// An index out of range throws, as List does.
        /// </summary>
        public IEmailPerson this[int iIndex]
        {
            get
            {
                return m_recips[iIndex];
            }
        }

        public int Count
        {
            get { return m_recips.Count; }
        }

        public void ForEach(Action<IEmailPerson> action)
        {
            m_recips.ForEach(action);
        }

        /// <summary>
        /// The List enumerator throws if the collection is changed while enumeration is in
        /// progress.
        /// </summary>
        public IEnumerator<IEmailPerson> GetEnumerator()
        {
            return this.m_recips.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_recips.GetEnumerator();
        }

        private List<IEmailPerson> m_recips = new List<IEmailPerson>();
    }
}
