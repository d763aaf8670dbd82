/*
 * Represents an attachment by file name alone: FileName returns the constructor's argument, Size
 * is always 0, and SaveToFile writes nothing.
 */
using SELRANO.Shared.RulesProcessor;

namespace JalreRia.Preview
{
    class CAttachmentFake : IAttachment
    {
        /// <summary>
        /// Empty only until the constructor overwrites it; a null argument is stored as null.
        /// </summary>
        private string m_strFileName = "";
        #region Contructor

        public CAttachmentFake(string strFileName)
        {
            m_strFileName = strFileName;
        }
        #endregion
        #region IAttachment Members

        public string FileName
        {
            get
            {
                return m_strFileName;
            }
        }

        public long Size
        {
            get { return 0; }
        }

        public void SaveToFile(string strFilePath)
        {
        }

        #endregion
    }
}
