// Stand-in for the Exchange transport service, only its part in running a routing agent: it loads
// the agent's factory from the agent's folder, turns a message file into a mail item with the
// directory data the categorizer leaves, raises OnRoutedMessage (waiting for Complete when the
// agent goes on asynchronously), routes every forked copy again, and writes each resulting
// message as a .eml file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ExchangeRulesSupport;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Email;
using Microsoft.Exchange.Data.Transport.Routing;

namespace TransportHost
{
    public class CTransportHost
    {
        /// <summary>
        /// TransportHost.exe AGENT.dll FACTORYTYPE MESSAGE.eml OUTPUTFOLDER
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: TransportHost.exe AGENT.dll FACTORYTYPE MESSAGE.eml OUTPUTFOLDER");
                return 2;
            }
            foreach (string strFile in Route(args[0], args[1], args[2], args[3]))
                Console.WriteLine(strFile);
            return 0;
        }

        /// <summary>
        /// Reads a message file into a mail item; its envelope recipients are the To, Cc and Bcc
        /// addresses, resolved in the directory.
        /// </summary>
        public static MailItem LoadMailItem(string strEmlPath)
        {
            using (FileStream stream = File.OpenRead(strEmlPath))
            {
                MailItem mailItem = MailItem.Load(stream);
                ResolveAddresses(mailItem);
                return mailItem;
            }
        }

        private const string DirectoryData = "Microsoft.Exchange.Transport.DirectoryData.";

        /// <summary>
        /// What Exchange's categorizer leaves for the agents: the sender's distinguished name (and
        /// external address) on the mail item, each recipient's mailbox GUID and recipient type on
        /// the recipient, for the addresses a directory user has (mail or an smtp: proxy address)
        /// in the directory EXCHANGERULES_DIRECTORY names; nothing for the others or without it.
        /// </summary>
        private static void ResolveAddresses(MailItem mailItem)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ADDirectory.SettingName)))
                return;
            var cache = new ADCache();
            var log = new ConsoleLog();
            EmailRecipient sender = mailItem.Message.Sender;
            UserAdData user = (sender == null) ? null : cache.GetUser(new UserAddress(sender.SmtpAddress, UserAddress.EnumAddressType.Sender), log);
            if (user != null)
            {
                mailItem.Properties[DirectoryData + "Sender.DistinguishedName"] = Value(user, ADPropertyNamesContainer.LdapDistinguishedName);
                if (Value(user, "targetAddress") != null)
                    mailItem.Properties[DirectoryData + "ExternalEmailAddress"] = Value(user, "targetAddress");
            }
            foreach (EnvelopeRecipient recipient in mailItem.Recipients)
            {
                user = cache.GetUser(new UserAddress(recipient.Address.ToString(), UserAddress.EnumAddressType.Recipient), log);
                if (user == null)
                    continue;
                string strGuid = Value(user, "msExchMailboxGuid");
                if (strGuid != null)
                    recipient.Properties[DirectoryData + "ExchangeGuid"] = strGuid;
                recipient.Properties[DirectoryData + "RecipientType"] = (strGuid != null) ? "UserMailbox" : (Value(user, "targetAddress") != null) ? "MailUser" : "User";
            }
        }

        private static string Value(UserAdData user, string strName)
        {
            IADValue value = user.Properties.FindValue(strName);
            return (value == null) ? null : value.ToString();
        }

        /// <summary>
        /// The directory lookups' errors go to the standard error.
        /// </summary>
        private class ConsoleLog : IAgentLogFile
        {
            public EnumAgentLogLevel LogLevel { get; set; }
            public void LogInfo(string strMessage, EnumAgentLogLevel level) { }
            public void LogError(string strMessage) { Console.Error.WriteLine(strMessage); }
            public void LogException(Exception ex) { Console.Error.WriteLine(ex.Message); }
            public void SystemEventLogError(string strMessage) { Console.Error.WriteLine(strMessage); }
            public void SystemEventLogWarning(string strMessage) { Console.Error.WriteLine(strMessage); }
            public void ResetIfNecessary() { }
            public void SetMaxLogsCount(int nMaxLogsCount) { }
        }

        /// <summary>
        /// Routes one message through the agent and returns the files of the resulting messages:
        /// the message itself, then each forked copy.
        /// </summary>
        public static List<string> Route(string strAgentPath, string strFactoryType, string strEmlPath, string strOutputFolder)
        {
            Assembly agentAssembly = Assembly.LoadFrom(Path.GetFullPath(strAgentPath));
            var factory = (RoutingAgentFactory)Activator.CreateInstance(agentAssembly.GetType(strFactoryType, true));
            var server = new SmtpServer();

            Directory.CreateDirectory(strOutputFolder);
            string strName = Path.GetFileNameWithoutExtension(strEmlPath);
            var files = new List<string>();
            var queue = new Queue<MailItem>();
            queue.Enqueue(LoadMailItem(strEmlPath));
            while (queue.Count > 0)
            {
                MailItem mailItem = queue.Dequeue();
                RoutingAgent agent = factory.CreateAgent(server);
                var source = new RoutedMessageEventSource(mailItem);
                agent.RaiseRoutedMessage(source, new QueuedMessageEventArgs(mailItem));
                foreach (MailItem fork in source.Forks)
                    queue.Enqueue(fork);

                string strFile = Path.Combine(strOutputFolder, string.Format("{0}-{1}.eml", strName, files.Count + 1));
                using (Stream mime = mailItem.GetMimeReadStream())
                using (FileStream output = File.Create(strFile))
                {
                    mime.CopyTo(output);
                }
                files.Add(strFile);
            }
            return files;
        }
    }
}
