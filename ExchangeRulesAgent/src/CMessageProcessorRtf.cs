/*
 * Inserts a plain-text disclaimer into an RTF message body. Proceed reads the body with the system
 * default ANSI code page and applies the base class's content filter. It then renders the sender's
 * text template and stops when the text is empty or, if the rule asks, already present. The insert
 * point is after the reply text when configured, otherwise just before the last closing brace. The
 * text is converted to RTF control words first. No image attachments are produced, so
 * DisclaimerAttachments is null.
 */
namespace ExchangeRulesAgent
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Microsoft.Exchange.Data.Transport;
    using Microsoft.Exchange.Data.Transport.Email;
    using Microsoft.Exchange.Data.Transport.Routing;
    using ExchangeRulesSupport;
    using ExchangeRulesLib;

    class CMessageProcessorRtf
        : CMessageProcessor
    {
        public CMessageProcessorRtf(CEmailMessageWrapper message, CRuleDescDisclaimer rule) : base(message, rule) { }

        public override string DisclaimerTypeDisplayName
        {
            get
            {
                return "RTF";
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
            GlobalObjects.Instance.LogFile.LogInfo("Adding RTF disclaimer.", EnumAgentLogLevel.Info);

            // Read charset name and body
            Microsoft.Exchange.Data.Transport.Email.Body messageBody = m_message.Message.Body;
            // Code page 0 selects the system default ANSI encoding; the same encoding is reused
            // when writing, so reading and writing stay symmetric.
            Encoding encodingBody = Encoding.GetEncoding(0);
            string strBody = MessageBodyRead(messageBody, encodingBody);
            // Check filters
            if (ApplyContentFilter(messageBody, encodingBody, strBody))
            {   // Ignore this rule
                // A true filter result means the rule does not apply to this message.
                return false;
            }

            // Load disclaimer text
            string strMessageBodyText = null; // new body text
            DisclaimerTextPureText disclaimerText = new DisclaimerTextPureText(m_rule.PureTextDisclaimerTemplatePath,
                ShallAddDemoMarker());
            UserAdData adRecord = GlobalObjects.Instance.ADCache.GetUser(m_message.SenderAddress, GlobalObjects.Instance.LogFile);
            disclaimerText.Load(adRecord);
            string strDisclaimerText = disclaimerText.Value; // Disclaimer contents
            if (strDisclaimerText.Length < 1)
            {
                GlobalObjects.Instance.LogFile.LogInfo("Disclaimer text is empty.", EnumAgentLogLevel.Info);
                // An empty rendered template means there is nothing to insert.
                return false;
            }

            // Check whether this disclaimer already exists
            if ((m_rule.DontAddIfExists) && (DisclaimerFinderRtf.Proceed(strDisclaimerText, strBody)))
            {   // Disclaimer already exists in the body
                GlobalObjects.Instance.LogFile.LogInfo("Text disclaimer already exists in the message body.", EnumAgentLogLevel.Info);
                return false;
            }
            // Find message text insert position
            int iInsertPos = -1;
            // Find direct insert pos
            if (this.m_rule.DisclaimerInsertOptions == EnumInsertOption.AfterResponse)
            {
                iInsertPos = ReplyTextFinder.ProceedRtf(strBody, GlobalObjects.Instance.LogFile,
                    GlobalObjects.Instance.ServicesContainer);
                if (iInsertPos >= 0)
                {
                    GlobalObjects.Instance.LogFile.LogInfo("Disclaimer will be inserted directly after response text.", EnumAgentLogLevel.Debug);
                }
            }
            if (iInsertPos < 0)
            {   // Insert at the end of body - before last bracket
                GlobalObjects.Instance.LogFile.LogInfo("Disclaimer will be inserted at the end of RTF body.", EnumAgentLogLevel.Debug);
                // The last '}' closes the outermost RTF group, so inserting before it keeps the
                // text inside the document. For example, "{\rtf1 Hi}" receives the disclaimer at
                // index 9.
                iInsertPos = strBody.LastIndexOf('}');
            }
            // A position of -1 (no brace at all) or 0 (brace only at the start) is treated as a
            // malformed body, and the rule is skipped. This check also rejects a reply-text
            // position of 0.
            if (iInsertPos < 1)
            {
                GlobalObjects.Instance.LogFile.LogError("Failed to find end of rtf message.");
                return false;
            }
            GlobalObjects.Instance.LogFile.LogInfo(
                string.Format("Disclaimer insert position: {0}/{1}", iInsertPos, strBody.Length), 
                    EnumAgentLogLevel.Debug);

            string strDisclaimerForRtf = PrepareDisclaimerForInsertion(strDisclaimerText);
            var sbRtfText = new StringBuilder(strBody);
            sbRtfText.Insert(iInsertPos, strDisclaimerForRtf);
            strMessageBodyText = sbRtfText.ToString();

            // Replace message body
            if (strBody != null)
            {
                MessageBodyWrite(messageBody, encodingBody, strMessageBodyText);
            }
            return true;
        }

        private string PrepareDisclaimerForInsertion(string strDisclaimer)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < strDisclaimer.Length; ++i)
            {
                char ch = strDisclaimer[i];
                switch (ch)
                {
                    case '\r':
                        sb.Append(@"\par");
                        break;
                    case '\\':
                    case '{':
                    case '}':
                        sb.Append(@"\");
                        break;
                    case '|':
                        break;
                    default:
                        break;
                }
                if (ch <= '~')
                {
                    sb.Append(ch);
                }
                else
                {
                    sb.AppendFormat(@"\u{0}?", Convert.ToInt32(ch));
                }
            }
            // The two inserts at index 0 run in reverse order, so the result starts with
            // "\par\plain\fs20 ": a new paragraph, reset formatting, then 10-point text, since \fs
            // counts half-points.
            sb.Insert(0, @"\plain\fs20 ");
            sb.Insert(0, @"\par");
            return sb.ToString();
        } // end of PrepareDisclaimerForInsertion

    }
}
