/*
 * Renders a tree of selection-track items as an HTML document. The constructor loads an HTML
 * template from an embedded resource. Proceed walks the tree depth-first, appending one paragraph
 * per string, and Result puts those paragraphs in place of the template's {body} marker. Call
 * Proceed before reading Result, or the body is empty.
 */
using System;
using System.Text;
using CSelectionTrackItem = ExchangeRulesLib.CSelectionTrackItem;
using System.Reflection;
using System.IO;

namespace ExchangeRulesAdministrator
{
    class SelectionTrackVisualizer
    {
        #region data
        ExchangeRulesLib.CTreeNode<CSelectionTrackItem> m_trackRoot = null;
        string m_strHtmlDocumentTemplate = "";
        /// <summary>
        /// Collects paragraphs across calls and is never cleared, so each Proceed call adds to the
        /// earlier output.
        /// </summary>
        StringBuilder m_builderBody = new StringBuilder();
        #endregion data

        #region constructor
        public SelectionTrackVisualizer(ExchangeRulesLib.CTreeNode<CSelectionTrackItem> trackRoot)
        {
            m_trackRoot = trackRoot;
            using (StreamReader reader = new StreamReader(
                Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.HtmlTemplates.SelectionTrackMain.htm")))
            {
                m_strHtmlDocumentTemplate = reader.ReadToEnd();
            }
        }
        #endregion constructor

        #region methods
        public void Proceed()
        {
            // The root's own strings are skipped; its children start at level 1.
            int iIntendationLevel = 1;
            foreach (var node in m_trackRoot.Children)
            {
                ProcessNode(node, iIntendationLevel);
            }
        }

        protected void ProcessNode(ExchangeRulesLib.CTreeNode<CSelectionTrackItem> node, int iIntendationLevel)
        {
            // Each node's Data must be a StringCollection, or the cast throws.
            foreach (string str in (System.Collections.Specialized.StringCollection)node.Data)
            {
                // Depth sets the CSS class: a grandchild of the root gets styleIntend_2.
                string strHtml = string.Format("<p class=\"styleIntend_{0}\">{1}</p>", iIntendationLevel, str);
                m_builderBody.AppendLine(strHtml);
            }

            foreach (var n in node.Children)
            {
                ProcessNode(n, iIntendationLevel + 1);
            }
        }
        #endregion methods

        #region properties
        #region Result
        public string Result
        {
            get
            {
                string str = m_strHtmlDocumentTemplate;
                // Every occurrence of {body} receives the same text.
                str = str.Replace("{body}", m_builderBody.ToString());
                return str;
            }
        }
        #endregion Result

        #endregion properties
    }
}
