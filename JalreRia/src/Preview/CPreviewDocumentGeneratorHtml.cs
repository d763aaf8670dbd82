/*
 * Produces the HTML document shown in the preview browser by choosing a sample message body and
 * wrapping it with up to four disclaimer fragments. Each PutTemplate method renders its fragment
 * once through CDisclaimerTextHtml against a fake message and stores the resulting HTML. Proceed
 * then picks the body template, inserts the top fragment after the opening body tag and the bottom
 * fragment before the closing one, and places the left and right fragments in table cells around
 * the body content. Proceed does not change any stored state, so it can be called again after
 * other fragments are set.
 */
using System.Text;
using System.Text.RegularExpressions;
using AD;
using C2Common;
using JalreRia.Properties;
using SELRANO.Shared.RulesProcessor;
using SELRANO.Shared.RulesProcessor.Actions;
using SELRANO.Shared.RulesProcessor.Parser;
using Common;

namespace JalreRia.Preview
{
    /// <summary>
    /// Creates document for preview in WebBrowser ActiveX.
    /// </summary>
    public class CPreviewDocumentGeneratorHtml
    {
        #region Fields

        /// <summary>
        /// The fragments start as empty strings so that Proceed's Length checks skip any side that
        /// was never set.
        /// </summary>
        private string m_strTemplateTop = "";
        private string m_strTemplateBottom = "";
        private string m_strTemplateLeft = "";
        private string m_strTemplateRight = "";
        private bool m_bUseEmptyMailFake;
        private bool m_bUseShortMailFake;
        /// <summary>
        /// Null means the built-in templates are used. Any non-null value wins, even an empty
        /// string, because only null is tested.
        /// </summary>
        private string m_strCustomMessageTemplate;
        private IAgentLogFile m_logFile;

        string m_strProductName;

        #endregion

        #region Constructors

        public CPreviewDocumentGeneratorHtml(IAgentLogFile logFile, string strProductName)
        {
            m_strProductName = strProductName;
            m_logFile = logFile;
        }
        public CPreviewDocumentGeneratorHtml(IAgentLogFile logFile, string strProductName, string strCustomMessageTemplate)
        {
            m_strProductName = strProductName;
            m_logFile = logFile;
            m_strCustomMessageTemplate = strCustomMessageTemplate;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// This flag and UseShortMailFake are read only when no custom template was given. If both
        /// are set, the empty template wins.
        /// </summary>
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
        /// The fragment is rendered when this is called, not when Proceed runs, so calling it again
        /// replaces the stored HTML.
        /// </summary>
        public void PutTemplateTop(string strTemplate)
        {            
            m_strTemplateTop = PrepareHtml(strTemplate);
        }

        public void PutTemplateBottom(string strTemplate)
        {
            m_strTemplateBottom = PrepareHtml(strTemplate);
        }

        public void PutTemplateLeft(string strTemplate)
        {
            m_strTemplateLeft = PrepareHtml(strTemplate);
        }

        public void PutTemplateRight(string strTemplate)
        {
            m_strTemplateRight = PrepareHtml(strTemplate);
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
                strTemplateBody = Resources.PreviewMessageTemplateEmpty;
            }
            else if (m_bUseShortMailFake)
            {
                strTemplateBody = Resources.PreviewMessageTemplateShort;
            }
            else
            {
                strTemplateBody = Resources.PreviewMessageTemplate;
            }

            // top
            if (m_strTemplateTop.Length > 0)
            {
                Group group = CHtmlHelpers.FindHtmlTag("body", strTemplateBody);
                if (null != group && group.Success)
                {
                    // The header runs through the end of the body tag. The body part starts one
                    // character later, so the character right after the tag is dropped. For
                    // example, with the tag at Index 6 and Length 6, the header is characters 0 to
                    // 11 and the rest starts at 13.
                    string header = strTemplateBody.Substring(0, group.Index + group.Length);
                    string body = strTemplateBody.Substring(group.Index + group.Length + 1);

                    strTemplateBody = header + m_strTemplateTop + "<BR>" + body;
                }
            }

            // bottom
            if (m_strTemplateBottom.Length > 0)
            {
                // The bottom fragment goes right before the closing body tag, separated from the
                // content by a BR. If the tag is not found, the bottom fragment is left out.
                Group group = CHtmlHelpers.FindHtmlTag("/body", strTemplateBody);
                if (null != group && group.Success)
                {
                    string body = strTemplateBody.Substring(0, group.Index);
                    string last = strTemplateBody.Substring(group.Index);

                    strTemplateBody = body + "<BR>" + m_strTemplateBottom + last;
                }
            }

            // left and right
            if (m_strTemplateLeft.Length > 0 || m_strTemplateRight.Length > 0)
            {
                string strHtmlBodyBegin, strHtmlBodyEnd;

                // The body is split into the text before its content, the content itself, and the
                // text after it, so that only the content goes into the middle cell.
                string strBody = CHtmlHelpers.ExtractHtmlBody(strTemplateBody, out strHtmlBodyBegin, out strHtmlBodyEnd);
                StringBuilder finalBody = new StringBuilder();

                finalBody.Append(strHtmlBodyBegin);
                finalBody.Append("<table>");
                finalBody.Append("<tr>");
                if (m_strTemplateLeft.Length > 0)
                {
                    finalBody.Append("<td>");
                    finalBody.Append(m_strTemplateLeft);
                    finalBody.Append("</td>");
                }
                // An empty body gets no cell, so only the side columns appear.
                if (strBody.Length > 0)
                {
                    finalBody.Append("<td>");
                    finalBody.Append(strBody);
                    finalBody.Append("</td>");
                }
                if (m_strTemplateRight.Length > 0)
                {
                    finalBody.Append("<td>");
                    finalBody.Append(m_strTemplateRight);
                    finalBody.Append("</td>");
                }
                finalBody.Append(strHtmlBodyEnd);

                strTemplateBody = finalBody.ToString();
            }

            return strTemplateBody;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The fragment is loaded with a fake message and the agent log file, and the processed
        /// HTML in Value is returned instead of the raw template.
        /// </summary>
        private string PrepareHtml(string strHtmlTemplate)
        {
            CDisclaimerTextHtml html = new CDisclaimerTextHtml(false, m_logFile);
            html.Load(strHtmlTemplate, "", null, new CMessageFake(), null, null);

            return html.Value;
        }

        #endregion
    }
}
