/*
 * Builds the plain-text preview of a message with its disclaimers. Each top or bottom template is
 * merged against a fake sample message by a plain-text disclaimer object at the moment it is put,
 * and the merged text is kept. Proceed later picks the sample message body and joins top, body and
 * bottom into one string. The sender data and the fake flags are the state shared between these
 * steps: the flags are read only in Proceed, while the sender must already be set when a template
 * is put.
 */
using System.Text;
using AD;
using JalreRia.Properties;
using SELRANO.Shared.RulesProcessor;
using SELRANO.Shared.RulesProcessor.Actions;
using Common;

namespace JalreRia.Preview
{
    /// <summary>
    /// Creates document for preview in control.
    /// </summary>
    public class CPreviewDocumentGeneratorPureText
    {
        #region Fields

        /// <summary>
        /// Empty by default, so Proceed adds no top or bottom text when the matching Put method was
        /// never called.
        /// </summary>
        private string m_strTemplateTop = "";
        private string m_strTemplateBottom = "";
        private bool m_bUseEmptyMailFake = false;
        private bool m_bUseShortMailFake = false;
        /// <summary>
        /// Null leaves the sample message without a sender.
        /// </summary>
        private ExchangeRulesSupport.UserAdData m_senderAdData = null;
        /// <summary>
        /// Any non-null value, even an empty string, wins over the built-in samples; an empty one
        /// gives a preview made only of the top and bottom text.
        /// </summary>
        private string m_strCustomMessageTemplate;
        private IAgentLogFile m_logFile;
        #endregion

        #region Constructors

        public CPreviewDocumentGeneratorPureText(IAgentLogFile logFile)
        {
            m_logFile = logFile;
        }

        public CPreviewDocumentGeneratorPureText(IAgentLogFile logFile, string strCustomMessageTemplate)
        {
            m_logFile = logFile;
            m_strCustomMessageTemplate = strCustomMessageTemplate;
        }
        #endregion

        #region Public properties

        public bool UseEmptyMailFake
        {
            set
            {
                m_bUseEmptyMailFake = value;
            }
            get
            {
                return m_bUseEmptyMailFake;
            }
        }

        public bool UseShortMailFake
        {
            set
            {
                m_bUseShortMailFake = value;
            }
            get
            {
                return m_bUseShortMailFake;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Passing null turns replacement off again for templates put later; templates already put
        /// keep the text they were merged with.
        /// </summary>
        public void SwitchOnPlaceholdersReplacement(ExchangeRulesSupport.UserAdData sender)
        {
            m_senderAdData = sender;
        }

        public void PutTemplateTop(string strTemplate)
        {
            m_strTemplateTop = PreparePureText(strTemplate);
        }

        public void PutTemplateBottom(string strTemplate)
        {
            m_strTemplateBottom = PreparePureText(strTemplate);
        }

        /// <summary>
        /// The template precedence is the same as in the HTML generator: custom, then empty, then
        /// short, then full.
        /// </summary>
        public string Proceed()
        {
            string strTemplateBody;
            if (m_strCustomMessageTemplate != null)
            {
                strTemplateBody = m_strCustomMessageTemplate;
            }
            else if (m_bUseEmptyMailFake)
            {
                strTemplateBody = Resources.PreviewMessageTemplateEmptyText;
            }
            else if (m_bUseShortMailFake)
            {
                strTemplateBody = Resources.PreviewMessageTemplateShortText;
            }
            else
            {
                strTemplateBody = Resources.PreviewMessageTemplateText;
            }

            StringBuilder sbResult = new StringBuilder();
            if (!string.IsNullOrEmpty(m_strTemplateTop))
            {
                // Nothing separates the top text from the message, while the bottom text gets a
                // newline before it.
                sbResult.Append(m_strTemplateTop);
            }
            // For top "A", body "B" and bottom "C" the result is "AB\nC".
            sbResult.Append(strTemplateBody);
            // An empty merged bottom adds neither text nor newline.
            if (!string.IsNullOrEmpty(m_strTemplateBottom))
            {
                sbResult.Append("\n");
                sbResult.Append(m_strTemplateBottom);
            }
            return sbResult.ToString();

        }

        #endregion

        #region Private methods

        private string PreparePureText(string strRtfTemplate)
        {
            CDisclaimerTextPureText text = new CDisclaimerTextPureText(m_logFile);
            CMessageFake faked;
            // Once a sender is set by SwitchOnPlaceholdersReplacement, that sender's SMTP address
            // goes into the sample message. Templates are merged when they are put, so the sender
            // must be set first.
            if (null != m_senderAdData)
            {
                ExchangeRulesSupport.UserAddress sender = new ExchangeRulesSupport.UserAddress(m_senderAdData.SmtpAddress, ExchangeRulesSupport.UserAddress.EnumAddressType.Smtp);
                faked = new CMessageFake(new CSenderFake(sender));
            }
            else
            {
                faked = new CMessageFake();
            }
            // The sender data goes to Load as well as into the fake message, and is null when
            // replacement is off.
            text.Load(strRtfTemplate, m_senderAdData, faked, null);
            return text.Value;
        }
        #endregion
    }
}
