/*
 * Adds the sender's plain-text disclaimer as a separate .txt attachment instead of editing the
 * message body. The attachment name embeds the sender's SMTP address. An existing attachment with
 * that name is reused and its content rewritten, so repeated processing does not add a second
 * copy. EnumTnefAttachments runs CTnefAttachEnumerator over the message's TNEF part when one
 * exists.
 */
namespace ExchangeRulesAgent
{
    using System.Collections.Generic;
    using Microsoft.Exchange.Data.Transport;
    using Microsoft.Exchange.Data.Transport.Email;
    using Microsoft.Exchange.Data.ContentTypes.Tnef;
    using ExchangeRulesSupport;
    using ExchangeRulesLib;

    class CMessageProcessorSignedOrEncrypted
        : CMessageProcessor
    {
        public CMessageProcessorSignedOrEncrypted(CEmailMessageWrapper message, CRuleDescDisclaimer rule) : base(message, rule) { }

        public override string DisclaimerTypeDisplayName
        {
            get
            {
                return "Signed or encrypted";
            }
        }

        public override IEnumerable<AttachDesc> DisclaimerAttachments
        {
            get
            {
                return null;
            }
        }

        public override bool Proceed()
        {
            // Load disclaimer text
            DisclaimerTextPureText disclaimerText = new DisclaimerTextPureText(
                m_rule.PureTextDisclaimerTemplatePath, ShallAddDemoMarker());
            UserAdData adRecord = GlobalObjects.Instance.ADCache.GetUser(m_message.SenderAddress, GlobalObjects.Instance.LogFile);
            disclaimerText.Load(adRecord);
            string strDisclaimerText = disclaimerText.Value; // Disclaimer contents
            // An empty disclaimer text means no attachment is created or changed.
            if (strDisclaimerText.Length < 1)
            {
                return false;
            }

            // Create file name
            string attachmentName = string.Format("Disclaimer_from_{0}.txt", m_message.SenderAddress.SmtpAddress);
            Attachment attach = null;
            foreach (Attachment a in m_message.Message.Attachments)
            {
                // The match is an exact, case-sensitive comparison of FileName; the first match
                // wins.
                if (a.FileName == attachmentName)
                {
                    attach = a;
                    break;
                }
            }
            if (attach == null)
            {   // Add new disclaimer attachment
                attach = m_message.Message.Attachments.Add(attachmentName);
            }
            using (System.IO.Stream contentStream = attach.GetContentWriteStream())
            {
                // StreamWriter created this way writes UTF-8 text, and disposing it also releases
                // the attachment's content stream.
                using (var disclaimerWriter = new System.IO.StreamWriter(contentStream))
                {
                    disclaimerWriter.Write(strDisclaimerText);
                    contentStream.Flush();
                }
                return true;
            }
        }

        public IEnumerable<string> EnumTnefAttachments()
        {
            var relAttachments = new List<string>();
            var tnefPart = m_message.Message.TnefPart;
            // Messages without a TNEF part skip the enumeration entirely.
            if (tnefPart != null)
            {
                using (System.IO.Stream contentStream = tnefPart.GetContentReadStream())
                {
                    var tnefEnum = new CTnefAttachEnumerator();
                    tnefEnum.Proceed(contentStream);
                }
            }
            return relAttachments;
        } // end of EnumTnefAttachments
    } // end of class
} // end of namespace
