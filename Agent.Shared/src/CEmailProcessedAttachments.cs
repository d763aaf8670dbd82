/*
 * Serializable list of processed-attachment records. The four-argument Add builds a record from a
 * file name, a path and the saved and removed flags, while the other Add stores any
 * IProcessedAttachment as given. The enumerators and the indexer read the underlying list
 * directly.
 */
using System;
using System.Collections.Generic;
using SELRANO.Shared.RulesProcessor;

namespace Agent.Shared
{
    [Serializable]
    public class CEmailProcessedAttachments : IProcessedAttachmentsCollection
    {
        #region IProcessedAttachmentsCollection Members

        List< IProcessedAttachment > m_attachments = new List<IProcessedAttachment>();

        #endregion

        #region IAttachmentsCollection Members

        public int Count
        {
            get { return m_attachments.Count; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException outside 0 to Count-1, as the underlying List does.
        /// </summary>
        public IProcessedAttachment this[int index]
        {
            get { return m_attachments[index]; }
        }

        public void Add( IProcessedAttachment attachment )
        {
            m_attachments.Add( attachment );
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator< IProcessedAttachment > GetEnumerator()
        {
            return m_attachments.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_attachments.GetEnumerator();
        }

        #endregion

        #region IProcessedAttachmentsCollection Members

        /// <summary>
        /// Size is not set here, so records built this way keep the default of 0.
        /// </summary>
        public void Add( string filename, string path, bool saved, bool removed )
        {
            CEmailProcessedAttachment att = new CEmailProcessedAttachment();

            att.FileName = filename;
            att.FilePath = path;
            att.SavedToDisk = saved;
            att.RemovedFromMessage = removed;

            m_attachments.Add( att );
        }

        #endregion
    }
}
