/*
 * Keeps attachments in an in-memory list, wrapping each added file path, or a descriptor's
 * FilePath, in a CAttachmentFake and returning the new item. Count, the indexer, Remove and both
 * enumerators read that same list, so items come back in the order they were added. The overloads
 * taking content text or a message add nothing and return null.
 */
using System.Collections.Generic;
using SELRANO.Shared.RulesProcessor;

namespace JalreRia.Preview
{
    class CAttachmentsCollectionFake : IAttachmentsCollection
    {

        private List<IAttachment> m_data = new List<IAttachment>();
        #region IAttachmentsCollection Members

        public int Count
        {
            get { return m_data.Count; }
        }

        public IAttachment this[int iIndex]
        {
            // Reads the list directly, so an index outside 0 to Count - 1 throws
            // ArgumentOutOfRangeException.
            get { return m_data[iIndex]; }
        }

        public IAttachment Add(string strFilePath)
        {
            var temp = new CAttachmentFake(strFilePath);

            m_data.Add(temp);
            return temp;
        }

        public IAttachment Add(global::Common.CContentAttachmentDesc attachDesc)
        {
            var temp = new CAttachmentFake(attachDesc.FilePath);

            m_data.Add(temp);
            return temp;
        }

        public void Add(IEnumerable<global::Common.CContentAttachmentDesc> attachments)
        {
            // Each descriptor goes through the single-descriptor Add, so passing three descriptors
            // appends three items in order.
            foreach (var curr in attachments)
                Add(curr);
        }

        public bool Remove(IAttachment attachment)
        {
            // Returns false when the item is absent; since CAttachmentFake does not override
            // Equals, matching is by reference.
            return m_data.Remove(attachment);
        }

        #endregion


        #region IEnumerable<IAttachment> Members

        public IEnumerator<IAttachment> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();    
        }

        #endregion

        #region IAttachmentsCollection Members


        public IAttachment Add(string filename, string content, global::Common.EnumMailFormat format)
        {
            return null;
        }

        public IAttachment Add(IMessage msg)
        {
            return null;
        }

        #endregion
    }
}
