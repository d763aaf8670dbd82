using System.IO;

namespace Common
{
    /// <summary>
    /// Copies between streams and files in 1024-byte chunks.
    /// </summary>
    public class StreamHelpers
    {
        /// <summary>
        /// Writes the stream from its current position to the file, replacing any file there.
        /// </summary>
        public static void WriteStreamToFile(Stream stream, string strFilePath)
        {
            using (FileStream fs = new FileStream(strFilePath, FileMode.Create, FileAccess.Write))
            {
                stream.CopyTo(fs, 1024);
            }
        }

        /// <summary>
        /// Appends the file's content at the stream's current position.
        /// </summary>
        public static void ReadStreamFromFile(string strFilePath, Stream stream)
        {
            using (FileStream fs = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(stream, 1024);
            }
        }
    }
}
