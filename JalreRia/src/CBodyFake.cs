/*
 * Describes a fixed mail body: Unicode encoding and TXT format, with both stream getters returning
 * null, so no body content can be read or written through it.
 */
using System.Text;
using SELRANO.Shared.RulesProcessor;
using System.IO;

namespace JalreRia
{
    class CBodyFake : IBody
    {
        #region IBody Members

        public Encoding EncodingFormat
        {
            get { return Encoding.Unicode; }   
        }

        public global::Common.EnumMailFormat Format
        {
            get { return global::Common.EnumMailFormat.TXT; }
        }

        public Stream GetContentReadStream()
        {
            return null;
        }

        public Stream GetContentWriteStream(string strCharset)
        {
            return null;
        }

        #endregion
    }
}
