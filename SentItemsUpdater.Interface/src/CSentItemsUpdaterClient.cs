/*
 * Forwards captured mail to a separate updater process over IPC remoting. The first call to
 * Proceed registers a client channel and stores a remote proxy in a static field, and later calls
 * reuse that proxy. Each call builds a CMailData in this process and passes it to the remote
 * Proceed together with the settings.
 */
using System;
using System.Runtime.Remoting;
using Microsoft.Exchange.Data.Transport;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace SentItemsUpdater.Interface
{
    public class CSentItemsUpdaterClient
    {
        static ISentItemsUpdater sentItemsUpdater;

        public static string PortName() { return "C2SentItemsUpdaterClient"; }
        public static string Url() { return "ipc://C2SentItemsUpdaterServer/C2SentItemsUpdater.rem"; }
        private CSentItemsUpdaterClient() { }

        public static void Proceed(MailItem mailItemEnvelope, CUpdaterSettings updaterSettings, bool isResend)
        {
            if (sentItemsUpdater == null)
            {
                IpcChannel channel = new IpcChannel(PortName());
                ChannelServices.RegisterChannel(channel, false);
                // GetObject only creates a proxy for the URL, so a missing server surfaces on the
                // Proceed call below.
                sentItemsUpdater = (ISentItemsUpdater)Activator.GetObject(typeof(ISentItemsUpdater), Url());
            }
            // CMailData and the settings are serializable, so copies of them are sent to the
            // server.
            sentItemsUpdater.Proceed(new CMailData(mailItemEnvelope, isResend), updaterSettings);
        }
    }
}
