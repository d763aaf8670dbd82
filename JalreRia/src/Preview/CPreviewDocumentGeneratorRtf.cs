/*
 * Builds the RTF preview of a message with its disclaimers. Top and bottom templates are merged by
 * an RTF disclaimer object against a fake sample message when they are put, and the merged RTF is
 * kept. Proceed then loads the chosen message body into an RTF processor, inserts the top text
 * before it and the bottom text after it, and returns the processor's RTF. As with the plain-text
 * preview, the fake flags and the plain-text flag are read only in Proceed, while the sender must
 * be set before templates are put.
 */
using System;
using AD;
using JalreRia.Properties;
using SELRANO.Shared.RulesProcessor;
using SELRANO.Shared.RulesProcessor.Actions;
using SELRANO.Shared.RulesProcessor.RTF;
using Common;

namespace JalreRia.Preview
{
    /// <summary>
    /// Creates document for preview in RTF control.
    /// </summary>
    public class CPreviewDocumentGeneratorRtf
    {
        #region Fields

        /// <summary>
        /// Empty by default; Proceed inserts a template only when its merged text is non-null and
        /// not empty.
        /// </summary>
        private string m_strTemplateTop = "";
        private string m_strTemplateBottom = "";
        private bool m_bUseEmptyMailFake = false;
        private bool m_bUseShortMailFake = false;
        /// <summary>
        /// Ignored when a custom template was given, since that one is used as it is.
        /// </summary>
        private bool m_bUsePlainTextTemplate = false;
        private ExchangeRulesSupport.UserAdData m_senderAdData = null;
        /// <summary>
        /// Any non-null value, even an empty string, goes straight to PutRTF without choosing a
        /// sample.
        /// </summary>
        private string m_strCustomMessageTemplate;
        private IAgentLogFile m_logFile;
        #endregion

        #region Constructors

        public CPreviewDocumentGeneratorRtf(IAgentLogFile logFile)
        {
            m_logFile = logFile;
        }

        public CPreviewDocumentGeneratorRtf(IAgentLogFile logFile, string strCustomMessageTemplate)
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

        public bool UsePlainTextTemplate
        {
            set
            {
                m_bUsePlainTextTemplate = value;
            }
            get
            {
                return m_bUsePlainTextTemplate;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Null turns replacement off for templates put afterwards; templates already merged keep
        /// their text.
        /// </summary>
        public void SwitchOnPlaceholdersReplacement(ExchangeRulesSupport.UserAdData sender)
        {
            m_senderAdData = sender;
        }

        public void PutTemplateTop(string strTemplate)
        {
            m_strTemplateTop = PrepareRtf(strTemplate);
        }

        public void PutTemplateBottom(string strTemplate)
        {
            m_strTemplateBottom = PrepareRtf(strTemplate);
        }

        public string Proceed()
        {
            string strTemplateBody;
            if (m_strCustomMessageTemplate != null)
            {
                strTemplateBody = m_strCustomMessageTemplate;
            }
            else if (m_bUseEmptyMailFake)
            {
                // The plain-text flag picks the text samples instead of the RTF ones; either is
                // then loaded into the RTF processor.
                strTemplateBody = UsePlainTextTemplate ? Resources.PreviewMessageTemplateEmptyText : Resources.PreviewMessageTemplateEmptyRtf;
            }
            else if (m_bUseShortMailFake)
            {
                strTemplateBody = UsePlainTextTemplate ? Resources.PreviewMessageTemplateShortText : Resources.PreviewMessageTemplateShortRtf;
            }
            else
            {
                strTemplateBody = UsePlainTextTemplate ? Resources.PreviewMessageTemplateText : Resources.PreviewMessageTemplateRtf;
            }

            // The processor is disposed on every path, including when an exception text is
            // returned.
            using (CRtfProcessor rtfProc = new CRtfProcessor())
            {
                try
                {
                    // The body is put first, so the two later inserts have a document to be placed
                    // before and after.
                    rtfProc.PutRTF(strTemplateBody);

                    // The length check skips an empty merged template, so no empty insert is made.
                    if (null != m_strTemplateTop && m_strTemplateTop.Length > 0)
                    {
                        rtfProc.InsertRTF(EnumInsertPosition.Before, m_strTemplateTop);
                    }
                    if (null != m_strTemplateBottom && m_strTemplateBottom.Length > 0)
                    {
                        rtfProc.InsertRTF(EnumInsertPosition.After, m_strTemplateBottom);
                    }
                }
                catch (Exception exc)
                {
                    // On failure the exception message is returned in place of RTF, so callers
                    // receive plain text instead of a document.
                    return exc.Message;
                }

                // The RTF is read inside the using block, before the processor is disposed.
                return rtfProc.GetRTF();
            }
        }
        #endregion


        #region Private methods

        /// <summary>
        /// Same steps as the plain-text generator, except that an RTF disclaimer object does the
        /// merge, so the stored result is RTF ready for InsertRTF.
        /// </summary>
        private string PrepareRtf(string strRtfTemplate)
        {
            CDisclaimerTextRtf rtf = new CDisclaimerTextRtf(m_logFile);
            CMessageFake faked;
            // As in the plain-text generator, the sender applies only to templates put after
            // SwitchOnPlaceholdersReplacement is called.
            if(null != m_senderAdData)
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
            rtf.Load(strRtfTemplate, m_senderAdData, faked, null);
            return rtf.Value;
        }
        #endregion
    }
}
