/*
 * Provides in-memory recipient types. One is a person that wraps one address and has no other
 * addresses. The other is a recipient collection that forwards each operation to an inner List.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AD;
using Common;
using SELRANO.Shared.RulesProcessor;
using JalreRia.Common;
using JalreRia.Common.Commands;
using C2WinControls;

namespace JalreRia.Preview
{
    internal class CRecipientFake : IEmailPerson
    {
        private ExchangeRulesSupport.UserAddress m_address;
        public CRecipientFake(ExchangeRulesSupport.UserAddress address)
        {
            m_address = address;
        }

        public ExchangeRulesSupport.UserAddress Address
        {
            get { return m_address; }
        }

        public ExchangeRulesSupport.UserAddress[] OtherAddresses
        {
            // Returns null, not an empty array, so callers must handle a null value.
            get { return null; }
        }

    }
    internal class CRecipientsCollectionFake : IRecipientsCollection
    {

        #region ICollection Members

        public void Add(IEmailPerson item)
        {
            m_recips.Add(item);
        }

        public void Clear()
        {
            m_recips.Clear();
        }

        /// <summary>
        /// Keeps insertion order and accepts duplicates. The indexer throws
        /// ArgumentOutOfRangeException for any index outside 0 to Count minus 1.
        /// </summary>
        private List<IEmailPerson> m_recips = new List<IEmailPerson>();

        public void ForEach(Action<IEmailPerson> action)
        {
            m_recips.ForEach(action);
        }
        public IEmailPerson this[Int32 iIndex]
        {
            get { return m_recips[iIndex]; }
        }

        public int Count
        {
            get { return m_recips.Count; }
        }

        #endregion

        #region IEnumerable<IEmailPerson> Members

        public IEnumerator<IEmailPerson> GetEnumerator()
        {
            return m_recips.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_recips.GetEnumerator();
        }

        #endregion
    }
}
