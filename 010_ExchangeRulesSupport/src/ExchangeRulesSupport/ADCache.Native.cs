using System;

namespace ExchangeRulesSupport
{
    public partial class ADCache
    {
        /// <summary>
        /// The directory user with this address, or null when there is none.
        /// </summary>
        public UserAdData GetUser(UserAddress address, IAgentLogFile logFile)
        {
            return null;
        }

        private void ReleaseUnmanaged()
        {
        }
    }
}
