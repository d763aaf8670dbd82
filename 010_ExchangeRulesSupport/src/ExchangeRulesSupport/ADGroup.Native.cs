using System;

namespace ExchangeRulesSupport
{
    public partial class ADGroup
    {
        /// <summary>
        /// Opens the group by its DN or LDAP path; throws when it is not found.
        /// </summary>
        public static ADGroup ADsGetObject(string strPath)
        {
            throw new InvalidOperationException(string.Format("The group '{0}' was not found.", strPath));
        }

        public bool UserBelongsToGroup(string strUserDn)
        {
            return false;
        }

        private void ReleaseUnmanaged()
        {
        }
    }
}
