/*
 * Small file and stream copy helpers, plus the directory of the running assembly. The copy methods
 * move data in 1024-byte chunks from the source's current position until Read returns 0, and they
 * leave the caller's streams open.
 */
using System;
using System.IO;
using System.Reflection;

namespace ExchangeRulesAgent
{
  class Utils
  {
    public static string GetWorkingDirPath()
    {
      string strDirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      return strDirPath;
    }

    /// <summary>
    /// Flushes the target but closes neither stream.
    /// </summary>
    public static void WriteStreamToStream(Stream streamSource, Stream streamTarget)
    {
      Byte[] buffer = new Byte[1024];
      int bRead = streamSource.Read(buffer, 0, 1024);

      while (bRead > 0)
      {
        streamTarget.Write(buffer, 0, bRead);
        bRead = streamSource.Read(buffer, 0, 1024);
      }

      streamTarget.Flush();
    }

    /// <summary>
    /// FileMode.Create overwrites an existing file.
    /// </summary>
    public static void WriteStreamToFile(string strFilePath, Stream stream)
    {
      using (FileStream fs = new FileStream(strFilePath,
        FileMode.Create, FileAccess.ReadWrite))
      {
        byte[] buffer = new byte[1024];
        int bRead = stream.Read(buffer, 0, 1024);
        while (bRead > 0)
        {
          fs.Write(buffer, 0, bRead);
          bRead = stream.Read(buffer, 0, 1024);
        }

        fs.Flush();
      }
    }

    /// <summary>
    /// Reads the whole reader into memory first; the file is overwritten, not appended to.
    /// </summary>
    public static void WriteReaderToFile(string strFilePath, TextReader reader)
    {
      using (StreamWriter writer = new StreamWriter(strFilePath, false))
      {
        string data = reader.ReadToEnd();
        writer.Write(data);
        writer.Flush();
      }
    }

    /// <summary>
    /// Appends the file's bytes at the stream's current position without flushing or rewinding it.
    /// </summary>
    public static void ReadStreamFromFile(string strFilePath, Stream stream)
    {
      using (FileStream fs = new FileStream(strFilePath,
        FileMode.Open, FileAccess.Read))
      {
        byte[] buffer = new byte[1024];
        int bRead = fs.Read(buffer, 0, 1024);
        while (bRead > 0)
        {
          stream.Write(buffer, 0, bRead);
          bRead = fs.Read(buffer, 0, 1024);
        }
      }
    }
  }
}
