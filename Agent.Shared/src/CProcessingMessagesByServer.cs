/*
 * Decides whether a transport agent should work on a mail item, and marks the item once it has. It
 * uses two markers: a boolean entry in the MailItem's Properties and a semicolon-separated list of
 * machine names in a message header. The check methods read a marker before processing. The Add
 * methods write it afterwards, and only when at least one action was processed. A third check
 * hands off to a shared CMessageInfoWithStartedProcessingManager. Exceptions raised inside each
 * method's main block are logged rather than thrown, and each method falls back to its own default
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Exchange.Data.Transport;
using Common;

namespace Agent.Shared
{
    public class CProcessingMessagesByServer
    {
        /// <summary>
        /// Returns true only when the processed marker is present in the envelope properties. When
        /// the ignore flag is set, the lookup is skipped and false is returned, so the message is
        /// handled as new.
        /// </summary>
        public static bool MessageHasBeenAlreadyProcessed(MailItem mailItemEnvelope, IAgentLogFile logFile, bool ignoreAlreadyProcessedMessages)
        {
            if (ignoreAlreadyProcessedMessages)
                return false;

            bool bMessageHasBeenAlreadyProcessed = false;

            try
            {
                logFile.LogInfoMessage("Checking if message contains property " + CDefs.PropMessageProcessed);
                bMessageHasBeenAlreadyProcessed = mailItemEnvelope.Properties.ContainsKey(CDefs.PropMessageProcessed);
            }
            catch (Exception exc)
            {
                // A failed lookup leaves the result false, so the message is treated as
                // unprocessed and handled again.
                logFile.LogException(exc);
                logFile.SystemEventLogError(exc.Message);
            }
            
            string strMessageProcessing = (bMessageHasBeenAlreadyProcessed == true) ? "" : "does not ";

            logFile.LogInfoMessage(String.Format("Message {0}contains property {1}. Return {2}", strMessageProcessing, CDefs.PropMessageProcessed, bMessageHasBeenAlreadyProcessed));
            return bMessageHasBeenAlreadyProcessed;
        }

        /// <summary>
        /// Writes the marker that MessageHasBeenAlreadyProcessed reads, but only when at least one
        /// action ran and the ignore flag is off. A count of zero or less leaves the item unmarked.
        /// </summary>
        public static void AddInfoAboutMessageProcessed(int iNumOfProcessedActions, MailItem mailItemEnvelope, IAgentLogFile logFile, bool ignoreAlreadyProcessedMessages)
        {
            if (ignoreAlreadyProcessedMessages || iNumOfProcessedActions <= 0)
                return;

            try
            {
                bool bPropValue = true;
                logFile.LogInfoMessage(String.Format("Adding property {0} to MailItem. Property value: {1}.", CDefs.PropMessageProcessed, bPropValue));

                // An existing key is left unchanged and only logged, so a second call adds no
                // duplicate entry.
                if (mailItemEnvelope.Properties.ContainsKey(CDefs.PropMessageProcessed))
                    logFile.LogInfoMessage(String.Format("Property {0} already exists in MailItem.", CDefs.PropMessageProcessed));
                else
                {
                    mailItemEnvelope.Properties.Add(new KeyValuePair<string, object>(CDefs.PropMessageProcessed, bPropValue));
                    logFile.LogInfoMessage(String.Format("Adding property {0} to MailItem successfully done.", CDefs.PropMessageProcessed));
                }
            }
            catch (Exception exc)
            {
                logFile.LogException(exc);
                logFile.SystemEventLogError(exc.Message);
            }
        }

        /// <summary>
        /// Returns false when any name in the servers header exactly and case-sensitively matches
        /// an entry in excludedExchangeServers. An empty exclusion list lets every message pass
        /// without reading the header. Example: header "EX1;EX2" with exclusions ["EX2"] gives
        /// false.
        /// </summary>
        public static bool MessageCanByProcessedByServer(MailItem mailItemEnvelope, IAgentLogFile logFile, List<string> excludedExchangeServers)
        {
            if (excludedExchangeServers.Count == 0)
                return true;

            bool bCanBeProcessed = true;

            try
            {
                logFile.LogInfoMessage("Checking if message contains property " + CDefs.HeaderExchangeServersNames);

                string strHeaderValue = CMailHeaderHelpers.GetHeaderValue(mailItemEnvelope.Message, CDefs.HeaderExchangeServersNames);
                if (string.IsNullOrEmpty(strHeaderValue) == false)
                {
                    // Segments are compared exactly as split, with no trimming, so "EX1; EX2"
                    // yields " EX2", which does not match "EX2".
                    var serversList = strHeaderValue.Split(new char[] { ';' });
                    for (int i = 0; i < serversList.Length; i++)
                    {
                        logFile.LogInfoMessage(String.Format("Checking server from list: {0}.", serversList[i]));

                        // Find returns null when no entry matches; the first match sets the result
                        // and stops the loop.
                        var otherServer = excludedExchangeServers.Find(item =>  item == serversList[i]);

                        if (String.IsNullOrEmpty(otherServer) == false)
                        {
                            logFile.LogInfoMessage(String.Format("This message was sent by server {0}.", otherServer));
                            bCanBeProcessed = false;
                            break;
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                logFile.LogException(exc);
                logFile.SystemEventLogError(exc.Message);
                // Unlike the other checks, an error here blocks processing instead of allowing it.
                bCanBeProcessed = false;
            }

            return bCanBeProcessed;
        }

        /// <summary>
        /// Appends this machine's name to the header that MessageCanByProcessedByServer reads, so
        /// servers that list this machine as excluded can skip the message. Nothing is written when
        /// no actions ran or the exclusion list is empty.
        /// </summary>
        public static void AddServerNameToMessageHeader(int iNumOfProcessedActions, MailItem mailItemEnvelope, IAgentLogFile logFile, List<string> excludedExchangeServers)
        {
            if (iNumOfProcessedActions <= 0 || excludedExchangeServers.Count == 0)
                return;

            try
            {
                // Without an existing header, the new value is just the machine name.
                string headerValue = System.Environment.MachineName;
                string strCurrentPropertyValue = CMailHeaderHelpers.GetHeaderValue(mailItemEnvelope.Message, CDefs.HeaderExchangeServersNames);
                if (string.IsNullOrEmpty(strCurrentPropertyValue) == false)
                {
                    var servers = strCurrentPropertyValue.Split(new char[] { ';' });
                    int iNum = servers.Length;
                    StringBuilder sb = new StringBuilder();

                    // Rebuilds the list without empty segments: entries before the last get a
                    // trailing ';', the last gets none, and the extra pass at i == iNum matches
                    // neither branch. Example: "A;;B" splits to [A, "", B] and gives "A;B"; the
                    // step below then makes it "A;B;M" for machine M.
                    for(int i = 0; i <= iNum; i++)
                    {
                        if (i + 1 < iNum)
                        {
                            if (string.IsNullOrEmpty(servers[i]) == false)
                            {
                                sb.Append(servers[i]);
                                sb.Append(";");
                            }
                        }
                        else if ((i + 1 == iNum) && (string.IsNullOrEmpty(servers[i]) == false))
                            sb.Append(servers[i]);
                    }

                    sb.Append(";");
                    sb.Append(System.Environment.MachineName);
                    headerValue = sb.ToString();
                }

                logFile.LogInfoMessage(String.Format("Adding property {0} to MailItem. Property value: {1}.", CDefs.HeaderExchangeServersNames, headerValue));
                // The full rebuilt value is written, so earlier servers are kept alongside this
                // machine.
                CMailHeaderHelpers.AddHeaderValue(mailItemEnvelope.Message, CDefs.HeaderExchangeServersNames, headerValue);
                logFile.LogInfoMessage(String.Format("Adding property {0} to MailItem successfully done.", CDefs.HeaderExchangeServersNames));
            }
            catch (Exception exc)
            {
                logFile.LogException(exc);
                logFile.SystemEventLogError(exc.Message);
            }
        }

        /// <summary>
        /// Runs the check only when ignoreMessagesWithStartedProcessing is true, which is the
        /// opposite sense to the other flags. Otherwise it returns false without asking the
        /// manager.
        /// </summary>
        public static bool MessageProcessingHasBeenAlreadyStarted(MailItem mailItemEnvelope, CMessageInfoWithStartedProcessingManager messageInfoWithStartedProcessingManager, IAgentLogFile logFile, bool ignoreMessagesWithStartedProcessing)
        {
            if (ignoreMessagesWithStartedProcessing == false)
                return false;

            try
            {
                logFile.LogInfoMessage("Checking if message processing has been already started. MessageId: " + mailItemEnvelope.Message.MessageId);
                // The call is timed with DateTime.Now only for the log line below.
                var startTime = DateTime.Now;
                bool bMessageProcessingHasBeenStarted = messageInfoWithStartedProcessingManager.CheckIfMessageProcessingHasBeenStartedAndAddToCollectionIfNot(mailItemEnvelope);
                var duration = DateTime.Now - startTime;
                logFile.LogInfoMessage(String.Format("Checking if message processing has been already started. Finished in {0} ms. Already started: {1}", duration.TotalMilliseconds, bMessageProcessingHasBeenStarted));

                return bMessageProcessingHasBeenStarted;
            }
            catch(Exception exc)
            {
                // The error goes only to the agent log, not the system event log, and the message
                // is treated as not started, so processing goes ahead.
                logFile.LogException(exc);
                return false;
            }
        }
    }
}
