/*
 * Serializable list of message records, the root type that the manager reads and writes as XML.
 */
using System;
using System.Collections.Generic;

namespace Agent.Shared
{
    [Serializable]
    public class CMessageInfoWithStartedProcessingCollection : List< CMessageInfoWithStartedProcessing >
    {
        public CMessageInfoWithStartedProcessingCollection()
            : base()
        {
        }
    }
}
