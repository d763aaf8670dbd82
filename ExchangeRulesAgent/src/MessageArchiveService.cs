/*
 * Saves copies of mail into an archive folder and prunes old files there. The public
 * ArchiveMessage does all work under one lock. On first use it scans or creates the folder to
 * remember existing files. At most once per configured delay, it deletes remembered files older
 * than the configured day count. It then writes the message as a .tnef file when a TNEF part
 * exists, or as a .eml MIME file otherwise. File names come from a placeholder pattern and get a
 * random suffix on collision. Failures are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using Microsoft.Exchange.Data;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using Microsoft.Exchange.Data.Mime;
using Microsoft.Exchange.Data.Transport.Email;
using ExchangeRulesLib;
using ExchangeRulesSupport;
using ExchangeRulesSupport.Services;

namespace ExchangeRulesAgent
{
    class MessageArchiveService
    {
        private bool m_initialized = false;
        private object m_syncRoot = new Object();
        /// <summary>
        /// Files known to this service: those found by the first scan, plus each archive written
        /// since.
        /// </summary>
        List<FileInfo> m_files = new List<FileInfo>();
        /// <summary>
        /// Starts at construction time, so the first deletion pass can happen only after one full
        /// delay has elapsed.
        /// </summary>
        DateTime m_lastTimeDeleted = DateTime.Now;

        public MessageArchiveService() { }

        public void ArchiveMessage(CSettingsArchiving settings, Microsoft.Exchange.Data.Transport.MailItem mail)
        {
            // Returns before taking the lock when archiving is off, so disabled settings cost no
            // contention.
            if (!settings.ArchivingActivated)
            {
                return;
            }
            lock (m_syncRoot)
            {
                try
                {
                    GlobalObjects.Instance.LogFile.LogInfo("Starting to archive the message.", EnumAgentLogLevel.Info);
                    // Only the folder path passed on the first call is scanned; later calls reuse
                    // m_files even if the path setting changes.
                    if(!m_initialized)
                    {    // Get existing archives
                        ScanArchiveFolder(settings.ArchiveFolderPath);
                        m_initialized = true;
                    }
                    // Check delete old archives
                    if (settings.DeleteOldMessages && TimeToDeleteOldArchives(GlobalObjects.Instance.RegistryConfig.DelayWhenDeleteOldArchives))
                    {    // Delete old archives
                        // Reached at most once per delay interval, because TimeToDeleteOldArchives
                        // resets its timestamp whenever it returns true. With deletion disabled,
                        // the timer is never consulted.
                        DeleteOldArchives(settings.DeleteOldMessagesDaysCount);
                    }
                    // Archive message
                    ArchiveMessage(mail, settings.EmlFilenameFormat, settings.ArchiveFolderPath);
                }
                catch (Exception ex)
                {
                    GlobalObjects.Instance.LogFile.LogException(ex);
                }
            }
        }

        private void ScanArchiveFolder(string archiveFolderPath)
        {
            this.m_files.Clear();

            if(!System.IO.Directory.Exists(archiveFolderPath))
            {
                System.IO.Directory.CreateDirectory(archiveFolderPath);
                return;
            }

            string[] fileNames = System.IO.Directory.GetFiles(archiveFolderPath);
            foreach (string fileName in fileNames)
            {
                this.m_files.Add(new FileInfo(fileName));
            }
        }

        /// <summary>
        /// Compares creation dates with today minus days. With days 30, a file created 31 calendar
        /// days ago is deleted and one created 30 days ago is kept. A failed delete is logged, and
        /// the loop continues.
        /// </summary>
        private void DeleteOldArchives(int days)
        {
            foreach (FileInfo relFile in m_files)
            {
                try
                {
                    DateTime tm = relFile.CreationTime;
                    if (tm.Date < DateTime.Today.AddDays(-days))
                    {
                        System.IO.File.Delete(relFile.FullName);
                    }
                }
                catch
                {
                    GlobalObjects.Instance.LogFile.LogError(
                        string.Format("Failed to delete archive file: '{0}'", relFile.FullName));
                }
            }
        }

        private void ArchiveMessage(Microsoft.Exchange.Data.Transport.MailItem mail, string fileNamePattern, string archiveFolderPath)
        {
            string senderEmail = mail.Message.Sender.SmtpAddress;
            string messageSubject = mail.Message.Subject;
            EmailRecipientCollection mRecipients = mail.Message.To;

            // The [sender] and [subject] placeholders are replaced here; [recipients] is replaced
            // below.
            string strFilename = (string)fileNamePattern.Clone();
            strFilename = strFilename.Replace(@"[sender]", senderEmail);
            strFilename = strFilename.Replace(@"[subject]", messageSubject);
            string strFirstRecipient = "";
            if (mRecipients.Count != 0)
            {
                strFirstRecipient = mRecipients[0].SmtpAddress;
            }
            if (mRecipients.Count > 1)
            {
                strFirstRecipient += string.Format(",(+{0})", mRecipients.Count - 1);
            }

            strFilename = strFilename.Replace(@"[recipients]", strFirstRecipient);
            // Any of \ / : * ? " < > | becomes '_' after placeholder substitution, so subject text
            // cannot form an invalid name. For example, "[sender]_[subject]" with subject "Re: Q?"
            // ends in "Re_ Q_".
            Regex regEx = new Regex("[\\\\/:*?\"<>|]");
            strFilename = regEx.Replace(strFilename, "_");
            System.IO.Stream streamToWrite = null;
            string strExtension = "";
            // Choose TNEF or EML
            if (mail.Message.TnefPart != null)
            {
                // When a TNEF part exists, only that part is saved, not the full MIME message.
                streamToWrite = mail.Message.TnefPart.GetContentReadStream();
                strExtension = ".tnef";
            }
            else
            {
                streamToWrite = mail.GetMimeReadStream();
                strExtension = ".eml";
            }
            string filePath;
            try
            {
                // Prepare archive folder
                System.IO.Directory.CreateDirectory(archiveFolderPath);
                // Generate unique name
                filePath = CombineWithUnique(archiveFolderPath, strFilename, strExtension);
                GlobalObjects.Instance.LogFile.LogInfo(
                    string.Format("Archiving message '{0}' to file '{1}'", messageSubject, filePath), EnumAgentLogLevel.Info);
                Utils.WriteStreamToFile(filePath, streamToWrite);
            }
            finally
            {
                // The read stream is disposed even when writing fails; the exception then reaches
                // the public ArchiveMessage, which logs it, and m_files is not updated.
                streamToWrite.Dispose();
            }
            // Recorded so later pruning passes also see files written since the initial scan.
            this.m_files.Add(new FileInfo(filePath));
        } // end of ArchiveMessage

        /// <summary>
        /// Returns true when more than delay seconds have passed since the last true result or
        /// construction, and restarts the interval at that moment.
        /// </summary>
        private bool TimeToDeleteOldArchives(int delay)
        {
            if (DateTime.Now > m_lastTimeDeleted.AddSeconds(delay))
            {
                m_lastTimeDeleted = DateTime.Now;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries "name.ext" first, then "name_N.ext" with a random N below 99999999, repeating
        /// until no file exists at the path.
        /// </summary>
        private string CombineWithUnique(string folder, string filename, String extension)
        {
            string path = System.IO.Path.Combine(folder, filename + extension);
            while (System.IO.File.Exists(path))
            {
                Random rn = new Random();
                int iSupp = rn.Next(99999999);
                string strSupp = iSupp.ToString();
                path = System.IO.Path.Combine(folder, filename + "_" + strSupp + extension);
            }
            return path;
        } // end of CombineWithUnique
    }
}
