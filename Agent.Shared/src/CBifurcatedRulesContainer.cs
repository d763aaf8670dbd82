using System.Collections.Generic;
using System.Threading;
using SELRANO.Shared.RulesProcessor;

namespace Agent.Shared
{
    /// <summary>
    /// Holds rule sets under integer IDs so they can be found again later by ID alone.
    /// </summary>
    public class CBifurcatedRulesContainer
    {
        private object m_syncRoot = new object();
        /// <summary>
        /// The counter is static, but the lock is per instance. The counter is therefore advanced
        /// atomically, so containers that add at once still get distinct IDs.
        /// </summary>
        private static int m_iLastID;

        private Dictionary< int, List< CRulesSet > > m_data = new Dictionary<int,List<CRulesSet>>();

        public int AddRules( List<CRulesSet> list )
        {
            int iID;

            lock ( m_syncRoot )
            {
                iID = Interlocked.Increment( ref m_iLastID );
                m_data.Add( iID, list );
            }

            return iID;
        }

        /// <summary>
        /// Take-once semantics: the entry is removed on retrieval. An unknown or already taken ID
        /// gives null.
        /// </summary>
        public List< CRulesSet > RemoveRules( int iSetID )
        {
            List< CRulesSet > list;

            lock ( m_syncRoot )
            {
                list = null;
                if ( !m_data.TryGetValue( iSetID, out list ) )
                {
                    return null;
                }

                m_data.Remove( iSetID );
            }

            return list;
        }
    }
}
