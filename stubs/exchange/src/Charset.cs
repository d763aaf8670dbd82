// Stand-in for the Exchange API, namespace Microsoft.Exchange.Data.Globalization: charset names.
using System.Text;

namespace Microsoft.Exchange.Data.Globalization
{
    public class Charset
    {
        /// <summary>
        /// The encoding of a MIME charset name; false for a name the framework does not know.
        /// </summary>
        public static bool TryGetEncoding(string name, out Encoding encoding)
        {
            try
            {
                encoding = Encoding.GetEncoding(name);
                return true;
            }
            catch (System.ArgumentException)
            {
                encoding = null;
                return false;
            }
        }
    }
}
