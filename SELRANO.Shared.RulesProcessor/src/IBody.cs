using System.IO;
using System.Text;
using Common;

namespace SELRANO.Shared.RulesProcessor
{
    /// <summary>
    /// The body of a message: its format, its encoding and its content streams.
    /// </summary>
    public interface IBody
    {
        EnumMailFormat Format { get; }

        Encoding EncodingFormat { get; }

        Stream GetContentReadStream();

        /// <summary>
        /// An empty charset keeps the body's own.
        /// </summary>
        Stream GetContentWriteStream(string strCharset);
    }
}
