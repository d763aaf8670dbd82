// Stand-in for the Sent Items Updater service, which puts the agent's copy of a sent message into
// the sender's Sent Items folder. It listens where the client calls it
// (ipc://C2SentItemsUpdaterServer/C2SentItemsUpdater.rem) and writes what it gets: for each
// message a .txt file with the fields of CMailData and the settings, and a .eml file with its MIME
// data, in the folder the setting SENT_ITEMS_UPDATER_OUTPUT names (by default SentItemsUpdater in
// the temp folder). The file names count up from 1.
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;
using System.Threading;
using SentItemsUpdater.Interface;

namespace SentItemsUpdater.Service
{
    public class CSentItemsUpdaterService : MarshalByRefObject, ISentItemsUpdater
    {
        private static int m_nCount;

        public static string OutputFolder
        {
            get { return Environment.GetEnvironmentVariable("SENT_ITEMS_UPDATER_OUTPUT") ?? Path.Combine(Path.GetTempPath(), "SentItemsUpdater"); }
        }

        public void Proceed(CMailData mailData, CUpdaterSettings updaterSettings)
        {
            string strName = Path.Combine(OutputFolder, Interlocked.Increment(ref m_nCount).ToString());
            StringBuilder text = new StringBuilder();
            text.AppendLine("MessageId: " + mailData.MessageId);
            text.AppendLine("EmailFrom: " + mailData.EmailFrom);
            text.AppendLine("Subject: " + mailData.Subject);
            text.AppendLine("CharsetName: " + mailData.CharsetName);
            text.AppendLine("SearchKey: " + mailData.SearchKey);
            text.AppendLine("IsResend: " + mailData.IsResend);
            text.AppendLine("DateTimeAdd: " + mailData.DateTimeAdd.ToString("s"));
            text.AppendLine("MimeData: " + (mailData.MimeData == null ? "none" : mailData.MimeData.Length + " bytes"));
            text.AppendLine("ReplaceOutlookCopy: " + (updaterSettings != null && updaterSettings.ReplaceOutlookCopy));
            text.AppendLine("CreateAllCopies: " + (updaterSettings != null && updaterSettings.CreateAllCopies));
            if (mailData.MimeData != null)
                File.WriteAllBytes(strName + ".eml", mailData.MimeData);
            File.WriteAllText(strName + ".txt", text.ToString());
            Console.Write(text.ToString());
        }

        static void Main()
        {
            Directory.CreateDirectory(OutputFolder);
            ChannelServices.RegisterChannel(new IpcChannel("C2SentItemsUpdaterServer"), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(CSentItemsUpdaterService), "C2SentItemsUpdater.rem", WellKnownObjectMode.Singleton);
            Console.WriteLine("Sent Items Updater service listening at ipc://C2SentItemsUpdaterServer/C2SentItemsUpdater.rem, writing to " + OutputFolder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
