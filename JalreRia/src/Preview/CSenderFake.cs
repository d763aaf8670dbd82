/*
 * Wraps one UserAddress as an IEmailPerson with a single address and no others.
 */
using Common;

namespace JalreRia.Preview
{
    class CSenderFake : IEmailPerson
    {
        ExchangeRulesSupport.UserAddress m_address;

        public CSenderFake(ExchangeRulesSupport.UserAddress address)
        {
            m_address = address;
        }
        #region IEmailPerson Members

        public ExchangeRulesSupport.UserAddress Address
        {
            get { return m_address; }
        }

        public ExchangeRulesSupport.UserAddress[] OtherAddresses
        {
            // Callers get null here, not an empty array.
            get { return null; }
        }
        #endregion
    }
}
