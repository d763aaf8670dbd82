/*
 * Implements IProcessedAttachmentsCollection with every member throwing NotImplementedException,
 * so any count, indexer, add or enumeration call on an instance fails at run time.
 */
using System;
using System.Collections.Generic;
using SELRANO.Shared.RulesProcessor;

namespace JalreRia
{
    /// <summary>
    /// CMessageFake.ProcessedAttachments returns a new instance of this type on every get.
    /// </summary>
    public class CMessageProcessedAttachmentsFake : IProcessedAttachmentsCollection
    {
        #region IProcessedAttachmentsCollection Members

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        public IProcessedAttachment this[int index]
        {
            get { throw new NotImplementedException(); }
        }

        public void Add(IProcessedAttachment attachment)
        {
            throw new NotImplementedException();
        }

        public System.Collections.Generic.IEnumerator<IProcessedAttachment> GetEnumerator()
        {
            throw new NotImplementedException();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Like the other Add overload and the enumerators, this throws whatever arguments are
        /// passed.
        /// </summary>
        public void Add(string filename, string path, bool saved, bool removed)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
