// Stand-in for the Exchange transport service, only its part in running a routing agent: it loads
// the agent's factory from the agent's folder, turns a message file into a mail item, raises
// OnRoutedMessage (waiting for Complete when the agent goes on asynchronously), routes every
// forked copy again, and writes each resulting message as a .eml file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Exchange.Data.Transport;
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
        /// addresses.
        /// </summary>
        public static MailItem LoadMailItem(string strEmlPath)
        {
            using (FileStream stream = File.OpenRead(strEmlPath))
            {
                return MailItem.Load(stream);
            }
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
