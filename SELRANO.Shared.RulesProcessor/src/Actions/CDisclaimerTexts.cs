using System.Net;
using Common;
using ExchangeRulesSupport;
using IAgentLogFile = Common.IAgentLogFile;

namespace SELRANO.Shared.RulesProcessor.Actions
{
    /// <summary>
    /// A disclaimer template given as text, filled for the sender by the agent's disclaimer-text
    /// engine (ExchangeRulesSupport.DisclaimerText): each %%attribute%% becomes the sender's
    /// value in the format's encoding.
    /// </summary>
    public abstract class CDisclaimerTextBase : DisclaimerText
    {
        protected readonly IAgentLogFile m_logFile;

        protected CDisclaimerTextBase(bool bDemo, IAgentLogFile logFile)
            : base(null, bDemo)
        {
            m_logFile = logFile;
        }

        /// <summary>
        /// Without a template there is nothing to fill.
        /// </summary>
        public override void Load(UserAdData sender)
        {
            m_strValue = "";
        }

        protected void Fill(string strTemplate, UserAdData sender, System.Func<string, string> encode)
        {
            m_strValue = FillPlaceholders(strTemplate ?? "", sender, encode);
        }
    }

    public class CDisclaimerTextHtml : CDisclaimerTextBase
    {
        public CDisclaimerTextHtml(bool bDemo, IAgentLogFile logFile)
            : base(bDemo, logFile)
        {
        }

        /// <summary>
        /// Fills the HTML template; values are HTML-encoded.
        /// </summary>
        public void Load(string strTemplate, string strTemplateDir, UserAdData sender, IMessage message, IServicesContainer services, object reserved)
        {
            Fill(strTemplate, sender, WebUtility.HtmlEncode);
        }
    }

    public class CDisclaimerTextPureText : CDisclaimerTextBase
    {
        public CDisclaimerTextPureText(IAgentLogFile logFile)
            : base(false, logFile)
        {
        }

        public void Load(string strTemplate, UserAdData sender, IMessage message, IServicesContainer services)
        {
            Fill(strTemplate, sender, s => s);
        }
    }

    public class CDisclaimerTextRtf : CDisclaimerTextBase
    {
        public CDisclaimerTextRtf(IAgentLogFile logFile)
            : base(false, logFile)
        {
        }

        /// <summary>
        /// Fills the RTF template; values are RTF-escaped.
        /// </summary>
        public void Load(string strTemplate, UserAdData sender, IMessage message, IServicesContainer services)
        {
            Fill(strTemplate, sender, RTF.CRtfProcessor.Escape);
        }
    }
}
