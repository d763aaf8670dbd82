/*
 * Adds an HTML disclaimer to a message body. Proceed decodes the body with its declared charset
 * and lets the base class's content filter veto the rule. It then renders the sender's template
 * using the AD cache record, and stops if the result is empty or, when the rule asks, already
 * present. The insert point is after the reply text when configured, else at the closing body tag,
 * else the very end. Non-ASCII disclaimer characters become numeric character references, and the
 * template's image attachments are exposed once Proceed succeeds.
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

    class CMessageProcessorHtml
        : CMessageProcessor
    {
        /// <summary>
        /// Stays null until Proceed completes successfully; every early false return leaves it
        /// unset.
        /// </summary>
        protected IEnumerable<AttachDesc> m_disclaimerAttachments; // disclaimer image attachments

        public CMessageProcessorHtml(CEmailMessageWrapper message, CRuleDescDisclaimer rule) : base(message, rule) { }

        public override string DisclaimerTypeDisplayName
        {
            get
            {
                return "HTML";
            }
        }

        public override IEnumerable<AttachDesc> DisclaimerAttachments
        {
            get
            {
                return m_disclaimerAttachments;
            }
        }

        public override bool Proceed()
        {
            GlobalObjects.Instance.LogFile.LogInfo("Adding HTML disclaimer.", EnumAgentLogLevel.Info);

            // Read charset name and body
            Microsoft.Exchange.Data.Transport.Email.Body messageBody = m_message.Message.Body;
            Encoding encodingBody;
            string encodingBodyCharset = messageBody.CharsetName;
            // A missing or unrecognised charset stops processing, since the body could not be
            // decoded and re-encoded with a known encoding.
            if ((encodingBodyCharset == null) ||
                (!Microsoft.Exchange.Data.Globalization.Charset.TryGetEncoding(encodingBodyCharset, out encodingBody)))
            {
                GlobalObjects.Instance.LogFile.LogError(
                    string.Format("Unsupported/unknown mail body encoding: {0}", encodingBodyCharset));
                return false;
            }
            // The body is decoded once, and this one string is reused for filtering, duplicate
            // detection and the insert-position search.
            string strBody = MessageBodyRead(messageBody, encodingBody);
            // Check filters
            if (ApplyContentFilter(messageBody, encodingBody, strBody))
            {   // Ignore this rule
                // A true result from the content filter means this rule does not apply to the
                // message.
                return false;
            }

            string strMessageBodyText = null; // new body text

            // Load disclaimer HTML & TXT files
            bool hexHtmlEntities = GlobalObjects.Instance.RegistryConfig.HexHtmlEntities;
            DisclaimerTextHtml disclaimerHtml = new DisclaimerTextHtml(m_rule.HtmlDisclaimerTemplatePath,
                ShallAddDemoMarker(), hexHtmlEntities);
            UserAdData adRecord = GlobalObjects.Instance.ADCache.GetUser(m_message.SenderAddress, GlobalObjects.Instance.LogFile);
            disclaimerHtml.Load(adRecord);
            string strDisclaimerText = disclaimerHtml.Value; // Disclaimer contents
            // An empty rendered template means there is nothing to add, so the rule reports false.
            if (strDisclaimerText.Length < 1)
            {
                GlobalObjects.Instance.LogFile.LogInfo("Disclaimer text is empty.", EnumAgentLogLevel.Info);
                return false;
            }

            // Check whether this disclaimer already exists
            if ((this.m_rule.DontAddIfExists) &&
                (DisclaimerFinderHtml.Proceed(strDisclaimerText, strBody)))
            {   // Disclaimer already exists in the body
                GlobalObjects.Instance.LogFile.LogInfo("HTML disclaimer already exists in the message body.", EnumAgentLogLevel.Info);
                return false;
            }
            // Find message text insert position
            int iInsertPos = -1;
            // Find direct insert pos
            if (this.m_rule.DisclaimerInsertOptions == EnumInsertOption.AfterResponse)
            {
                // A negative result means no reply boundary was found, which falls through to the
                // closing-body-tag search below.
                iInsertPos = ReplyTextFinder.ProceedHtml(strBody, GlobalObjects.Instance.LogFile,
                    GlobalObjects.Instance.ServicesContainer);
                if (iInsertPos >= 0)
                {
                    GlobalObjects.Instance.LogFile.LogInfo("Disclaimer will be inserted directly after response text.", EnumAgentLogLevel.Debug);
                }
            }
            if (iInsertPos < 0)
            {
                // Used when no reply position is known; a null result leaves iInsertPos at -1 for
                // the append fallback further down.
                System.Text.RegularExpressions.Group tag = Helpers.FindHtmlTag("/body", strBody);
                if (tag != null)
                {
                    iInsertPos = tag.Index;
                }
                if (iInsertPos >= 0)
                {
                    GlobalObjects.Instance.LogFile.LogInfo("Disclaimer will be inserted at the end of HTML body.", EnumAgentLogLevel.Debug);
                }
            }

            // The disclaimer is escaped once, and the same text serves both the insert path and
            // the append path.
            string strDisclaimerForHtml = PrepareDisclaimerForInsertion(strDisclaimerText);
            GlobalObjects.Instance.LogFile.LogInfo(
                string.Format("Disclaimer insert position: {0}/{1}", iInsertPos, strBody.Length),
                    EnumAgentLogLevel.Debug);

            if (iInsertPos < 0)
            {   // Fall back 2: Apend to the end 
                // With no usable position, for example a fragment lacking a body tag, the
                // disclaimer is simply appended to the end.
                strMessageBodyText = strBody + strDisclaimerForHtml;
            }
            else
            {   // To message body
                var sbHtmlText = new StringBuilder(strBody);
                sbHtmlText.Insert(iInsertPos, strDisclaimerForHtml);
                strMessageBodyText = sbHtmlText.ToString();
            }

            // Replace message body
            if (strMessageBodyText != null)
            {
                // The new body is written with the same encoding it was read with.
                MessageBodyWrite(messageBody, encodingBody, strMessageBodyText);
            }
            // Published only here, so callers see image attachments only for a disclaimer that was
            // actually inserted.
            m_disclaimerAttachments = disclaimerHtml.ImageAttachments;
            return true;
        }

        /// <summary>
        /// Copies characters up to '~' unchanged, so HTML markup survives, and replaces each later
        /// character with a numeric reference. For example, 'é' (233) becomes "&amp;#xE9;" when
        /// HexHtmlEntities is set and "&amp;#233;" otherwise.
        /// </summary>
        private string PrepareDisclaimerForInsertion(string strDisclaimer)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < strDisclaimer.Length; ++i)
            {
                char ch = strDisclaimer[i];
                if (ch <= '~')
                {
                    sb.Append(ch);
                }
                else
                {
                    int code = ch;
                    if (GlobalObjects.Instance.RegistryConfig.HexHtmlEntities)
                    {
                        sb.AppendFormat("&#x{0};", code.ToString("X"));
                    }
                    else
                    {
                        sb.AppendFormat("&#{0};", code.ToString());
                    }
                }
            }
            return sb.ToString();
        } // end of PrepareDisclaimerForInsertion
    }
}
