using System.Windows.Forms;

namespace ExchangeRulesClientSupport
{
    public class TesterInlineImagesProcessor
    {
        protected string m_pathTargetDir;

        /// <summary>
        /// The path is stored as given; it is not checked, created or normalised here.
        /// </summary>
        public TesterInlineImagesProcessor(string pathTargetDir)
        {
            m_pathTargetDir = pathTargetDir;
        }
    }
}
