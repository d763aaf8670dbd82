/*
 * Decides whether the descriptor given to the constructor matches an entry passed to Proceed. The
 * constructor registers one handler per descriptor class (user, group and external user) in a
 * CMethodsContainer, and the public Proceed invokes that container on the entry. Each handler only
 * ever sets Result to true, and the public Proceed clears it first, so Result reflects only the
 * most recent call and must be read right after it. A user matches a user entry by equal
 * distinguished name, a user or group matches a group entry through directory membership, and an
 * external user matches on name and password.
 */
using System;
using C2Common.Multimethods;


namespace SELRANO.Settings.Server
{
    class CSecurityDescChecker
    {
        bool m_bResult;
        SELRANO.Settings.Server.Lib.ISecurityDesc m_secuirtyDescToCheck;
        
        /// <summary>
        /// Result stays false unless one of the three registered handlers sets it for the entry.
        /// </summary>
        CMethodsContainer<SELRANO.Settings.Server.Lib.ISecurityDesc> m_methods = new CMethodsContainer<SELRANO.Settings.Server.Lib.ISecurityDesc>();

        public CSecurityDescChecker(SELRANO.Settings.Server.Lib.ISecurityDesc desc)
        {
            m_secuirtyDescToCheck = desc;

            m_methods.Add(new CMethodPtr<SELRANO.Settings.Server.Lib.CSecurityDescUser, SELRANO.Settings.Server.Lib.ISecurityDesc>(Proceed));
            m_methods.Add(new CMethodPtr<SELRANO.Settings.Server.Lib.CSecurityDescGroup, SELRANO.Settings.Server.Lib.ISecurityDesc>(Proceed));
            m_methods.Add(new CMethodPtr<SELRANO.Settings.Server.Lib.CSecurityDescExternalUser, SELRANO.Settings.Server.Lib.ISecurityDesc>(Proceed));
        }

        public bool Result
        {
            get
            {
                return m_bResult;
            }
        }

        public void Proceed(SELRANO.Settings.Server.Lib.ISecurityDesc desc)
        {
            m_bResult = false;
            m_methods.Invoke(desc);
        }

        protected void Proceed(SELRANO.Settings.Server.Lib.CSecurityDescUser desc)
        {
            // A user entry can only match when the descriptor being checked is itself a user;
            // groups and external users return here with Result unchanged.
            if (null == m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescUser)
            {
                return;
            }

            ExchangeRulesSupport.ADDistinguishedName source = (m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescUser).DistinguishedName;
            ExchangeRulesSupport.ADDistinguishedName target = desc.DistinguishedName;

            if (target.Equals(source))
            {
                m_bResult = true;
            }
        }

        protected void Proceed(SELRANO.Settings.Server.Lib.CSecurityDescGroup desc)
        {
            ExchangeRulesSupport.ADDistinguishedName distinguishedName = null;
            // Users and groups both supply a distinguished name to test against the group, while
            // an external user has none and leaves through the null check below.
            if (m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescUser != null)
            {
                distinguishedName = (m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescUser).DistinguishedName;
            }
            else if (m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescGroup != null)
            {
                distinguishedName = (m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescGroup).DistinguishedName;
            }

            if (null == distinguishedName)
            {
                return;
            }

            ExchangeRulesSupport.ADDistinguishedName targetDistinguishedName = desc.DistinguishedName;
            if (null != targetDistinguishedName)
            {
                // The group is bound by its distinguished-name string; a null result leaves Result
                // false.
                ExchangeRulesSupport.ADGroup group = ExchangeRulesSupport.ADGroup.ADsGetObject(targetDistinguishedName.Value().ToString());
                if (null != group && group.UserBelongsToGroup(distinguishedName.Value()))
                {
                    m_bResult = true;
                }
            }
        }


        protected void Proceed(SELRANO.Settings.Server.Lib.CSecurityDescExternalUser desc)
        {
            if (null == m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescExternalUser)
            {
                return;
            }

            SELRANO.Settings.Server.Lib.CSecurityDescExternalUser secDesc = (m_secuirtyDescToCheck as SELRANO.Settings.Server.Lib.CSecurityDescExternalUser);
            // The checked descriptor's stored password is decoded before the comparison, while the
            // entry's password is compared exactly as given.
            string passwordDecoded = ExchangeRulesSupport.CPasswordEncoder.Decode(secDesc.UserPassword);


            // User names are compared ignoring case and passwords case-sensitively, both using the
            // current culture; both must agree to match.
            if ((0 == string.Compare(desc.UserName, secDesc.UserName, true)) && (0 == string.Compare(desc.UserPassword, passwordDecoded, false)))
            {
                m_bResult = true;
            }
        }
    }
}
