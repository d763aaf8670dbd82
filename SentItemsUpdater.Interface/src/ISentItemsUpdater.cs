/*
 * Proceed is the only remote operation and receives one captured mail with its settings.
 */
using Microsoft.Exchange.Data.Transport;

namespace SentItemsUpdater.Interface
{
    public interface ISentItemsUpdaterEnvironment { string LogFilesFolderPath { get; } }
    public interface ISentItemsUpdater
    {
        void Proceed(CMailData mailData, CUpdaterSettings updaterSettings);
    }
}
