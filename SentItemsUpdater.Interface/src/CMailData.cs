/*
 * Captures a transport mail item as a serializable object that can be sent to another process. The
 * constructor copies the whole MIME document as bytes, a Base64 search key taken from the TNEF
 * part, and several header values. All fields are readonly, so they are fixed once construction
 * ends. GetMimeData turns any failure into null. GetSearchKey returns null when there is no TNEF
 * part or no search key, but errors thrown by the TNEF reader still propagate out of the
 * constructor.
 */
using System;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using System.IO;


namespace SentItemsUpdater.Interface
{
    [Serializable]
    public class CMailData
    {
        public readonly byte[] MimeData;
        public readonly string SearchKey;
        public readonly string MessageId;
        public readonly string CharsetName;
        public readonly string EmailFrom;
        public readonly DateTime DateTimeAdd;
        public readonly string Subject;
        public readonly bool IsResend;

        /// <summary>
        /// Only the timestamp is set here; every other field keeps its default of null or false.
        /// </summary>
        public CMailData() { DateTimeAdd = DateTime.Now; }
        public CMailData(MailItem mailItemEnvelope, bool isResent)
        {
            MimeData        = this.GetMimeData(mailItemEnvelope);
            SearchKey       = this.GetSearchKey(mailItemEnvelope);
            MessageId       = mailItemEnvelope.Message.MessageId;
            CharsetName     = mailItemEnvelope.Message.Body.CharsetName;
            EmailFrom       = mailItemEnvelope.Message.From.SmtpAddress;
            // Local time at capture, not the time the message was submitted.
            DateTimeAdd     = DateTime.Now;
            Subject         = mailItemEnvelope.Message.Subject;
            IsResend        = isResent;
        }

        private byte[] GetMimeData(MailItem mailItemEnvelope)
        {
            byte[] stream = null;
            try
            {
                using (MemoryStream currentStream = new MemoryStream())
                {
                    // WriteTo leaves the stream position at the end of the written data.
                    mailItemEnvelope.Message.MimeDocument.WriteTo(currentStream);
                    stream = new byte[currentStream.Length];
                    // The position must be reset before Read, or Read would start at the end and
                    // copy nothing into the buffer.
                    currentStream.Position = 0;
                    currentStream.Read(stream, 0, stream.Length);
                    currentStream.Flush();
                }
                return stream;
            }
            catch { return null; }
        }
        private string GetSearchKey(MailItem mailItemEnvelope)
        {
            // Messages without a TNEF part have no search key, so the field stays null.
            if (mailItemEnvelope.Message.TnefPart == null)
                return null;

            byte[] data;
            using (Stream inStream = mailItemEnvelope.Message.TnefPart.GetContentReadStream())
            {
                if (inStream == null)
                    return null;

                // Strict mode makes the reader reject TNEF data that does not conform, rather than
                // tolerate it.
                TnefReader reader = new TnefReader(inStream, 0, TnefComplianceMode.Strict);
                try
                {
                    while (reader.ReadNextAttribute())
                    {
                        TnefPropertyReader pr = reader.PropertyReader;
                        while (pr.ReadNextProperty())
                        {
                            // The first matching property in any attribute ends the scan and
                            // returns, so later duplicates are ignored.
                            if (pr.PropertyTag.Id == (TnefPropertyId)0x300B) // Search Key
                            {
                                data = pr.ReadValueAsBytes();
                                if (data == null)
                                    return null;
                                // Base64 turns the binary key into a string that can be stored and
                                // compared.
                                return Convert.ToBase64String(data);
                            }
                        }
                    }
                }
                finally
                {
                    // Runs on every early return too, so the reader is always disposed before the
                    // stream.
                    if (reader != null)
                        ((IDisposable)reader).Dispose();
                }
            }
            // Reached when no attribute holds the search key property.
            return null;
        }
    }
}
