/*
 * Remembers which messages have already started processing, across calls and through an XML file
 * on disk. The check method works under a per-instance lock. It reloads the list from the file and
 * searches it for a record equal to the current message. When none matches, it prunes records
 * older than 180 seconds, appends the new one and rewrites the file. Load and Save each retry up
 * to three times with a 100 ms pause, then give up without throwing.
 */
using System;
using Common;
using Microsoft.Exchange.Data.Transport;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;

namespace Agent.Shared
{
    public class CMessageInfoWithStartedProcessingManager
    {
        private CMessageInfoWithStartedProcessingCollection m_processedCollection;
        private IAgentLogFile m_logFile;
        private string m_sMessagesProcessedFilePath;
        /// <summary>
        /// Guards the collection and the file for this instance only; other instances using the
        /// same path are not serialized by it.
        /// </summary>
        private object m_oSyncObject = new object();

        public CMessageInfoWithStartedProcessingManager( string messageProcessedFilePath, IAgentLogFile logFile )
        {
            m_processedCollection = new CMessageInfoWithStartedProcessingCollection();
            m_logFile = logFile;
            m_sMessagesProcessedFilePath = messageProcessedFilePath;
        }

        /// <summary>
        /// Returns true when an equal record (same message ID, sender and recipients in the same
        /// order) is found in the file's contents. Otherwise it records the message and returns
        /// false. Matching happens only after a successful load, so a missing or unreadable file
        /// makes every message look new.
        /// </summary>
        public bool CheckIfMessageProcessingHasBeenStartedAndAddToCollectionIfNot( MailItem mailItemEnvelope )
        {
            bool bRecordFound = false;
            Microsoft.Exchange.Data.Transport.Email.EmailMessage message = mailItemEnvelope.Message;
            CMessageInfoWithStartedProcessing messageInfoCurrent = new CMessageInfoWithStartedProcessing( mailItemEnvelope );

            lock ( m_oSyncObject )
            {
                bool bLoaded = Load( messageInfoCurrent );

                if ( bLoaded )
                {
                    if ( m_processedCollection == null )
                        bRecordFound = false;
                    else
                    {
                        // Searches newest first, since records are appended at the end, and stops
                        // at the first match.
                        for ( int i = m_processedCollection.Count - 1; i >= 0; i-- )
                        {
                            CMessageInfoWithStartedProcessing messageInfo = m_processedCollection[i];
                            bRecordFound = messageInfoCurrent == messageInfo;

                            if ( bRecordFound )
                            {
                                break;
                            }
                        }
                    }
                };

                if ( bRecordFound )
                {
                    m_logFile.LogInfoMessage( "Record found. MessageId: " + message.MessageId );
                }
                else
                {
                    m_logFile.LogInfoMessage( "Record not found. MessageId: " + message.MessageId );

                    RemoveOldRecordsFromCollection();
                    m_processedCollection.Add( messageInfoCurrent );
                    Save( 3 );
                }
            }

            return bRecordFound;
        }

        /// <summary>
        /// Keeps only records younger than 180 seconds by the local clock, building a new
        /// collection rather than removing items while enumerating. For example, a record created
        /// 200 s ago is dropped and one created 179 s ago stays.
        /// </summary>
        private void RemoveOldRecordsFromCollection()
        {
            m_logFile.LogInfoMessage( "Removing old records. Count: " + m_processedCollection.Count );

            CMessageInfoWithStartedProcessingCollection collectionNew = new CMessageInfoWithStartedProcessingCollection();
            foreach ( CMessageInfoWithStartedProcessing item in m_processedCollection )
            {
                TimeSpan deltaTime = DateTime.Now - item.CreatedDateTime;
                if ( deltaTime.TotalSeconds < 180 )
                {
                    collectionNew.Add( item );
                }
            }

            m_processedCollection = collectionNew;

            m_logFile.LogInfoMessage( "Removing old records finished. Count: " + m_processedCollection.Count );
        }

        /// <summary>
        /// Returns false without touching the in-memory list when the file is absent. On a
        /// successful read, the file's list replaces the in-memory one; after three failed reads,
        /// the old list is kept and false is returned.
        /// </summary>
        private bool Load( CMessageInfoWithStartedProcessing messageInfoCurrent )
        {
            bool bExists = File.Exists( m_sMessagesProcessedFilePath );

            if ( bExists == false )
            {
                m_logFile.LogInfoMessage( "The file does not exist: " + m_sMessagesProcessedFilePath );
                return false;
            }

            CMessageInfoWithStartedProcessingCollection collection = Load( 3 );

            if ( collection != null )
            {
                m_processedCollection = collection;
            }

            return collection != null;
        }

        /// <summary>
        /// Retries by recursion: each failure logs the exception, sleeps 100 ms and calls itself
        /// with one fewer try. Starting at 3 gives three read attempts, and if all of them fail,
        /// about 300 ms of sleeping passes before the call with 0 returns null.
        /// </summary>
        private CMessageInfoWithStartedProcessingCollection Load( int tryLeft )
        {
            try
            {
                if ( tryLeft <= 0 )
                {
                    m_logFile.LogInfoMessage( "Loading from file failed." );
                    return null;
                }

                m_logFile.LogInfoMessage( "Loading from file: " + m_sMessagesProcessedFilePath );
                CMessageInfoWithStartedProcessingCollection collection = null;

                using ( FileStream myFileStream = new FileStream( m_sMessagesProcessedFilePath, FileMode.Open ) )
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;

                    using ( XmlReader xmlReader = XmlReader.Create( myFileStream, readerSettings ) )
                    {
                        XmlSerializer serializer = new XmlSerializer( typeof( CMessageInfoWithStartedProcessingCollection ) );
                        collection = serializer.Deserialize( xmlReader ) as CMessageInfoWithStartedProcessingCollection;
                    }
                    m_logFile.LogInfoMessage( "Loaded from file. Items count: " + collection.Count );
                }

                return collection;
            }
            catch ( Exception ex )
            {
                m_logFile.LogException( ex );
                Thread.Sleep( 100 );
                return Load( tryLeft - 1 );
            }
        }

        /// <summary>
        /// Uses the same retry scheme as Load. After three failures it logs and returns, so the
        /// caller continues with the new record held only in memory.
        /// </summary>
        private void Save( int tryLeft )
        {
            try
            {
                if ( tryLeft <= 0 )
                {
                    m_logFile.LogInfoMessage( "Saving to file failed." );
                    return;
                }

                m_logFile.LogInfoMessage( "Saving to file: " + m_sMessagesProcessedFilePath );

                // FileMode.Create creates or truncates the file, so each save rewrites the whole
                // list.
                using ( FileStream myFileStream = new FileStream( m_sMessagesProcessedFilePath, FileMode.Create ) )
                {
                    XmlSerializer serializer = new XmlSerializer( typeof( CMessageInfoWithStartedProcessingCollection ) );
                    serializer.Serialize( myFileStream, m_processedCollection );
                    m_logFile.LogInfoMessage( "Saving to file finished. Items count: " + m_processedCollection.Count );
                }
            }
            catch ( Exception ex )
            {
                m_logFile.LogException( ex );
                Thread.Sleep( 100 );
                Save( tryLeft - 1 );
            }
        }
    }
}
