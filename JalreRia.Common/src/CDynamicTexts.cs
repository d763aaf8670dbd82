/*
 * Supplies the editor's user-facing texts from one shared instance. Fixed captions and questions
 * are constants. Customizable texts are looked up first in the startup configuration given to
 * Initialize and otherwise in a built-in default table. Until Initialize receives a configuration,
 * every customizable text comes from the defaults and the product name comes from the application.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using C2Common.Patterns;

namespace JalreRia.Common
{
    /// <summary>
    /// The editor's texts: the fixed ones, and the ones a startup configuration may replace.
    /// </summary>
    public class CDynamicTexts
    {
        public const string IDS_HTML_TAB_CAPTION = "HTML";
        public const string IDS_RTF_TAB_CAPTION = "RTF";
        public const string IDS_PLAIN_TEXT_TAB_CAPTION = "Plain Text";
        public const string IDS_LOSING_CHANGES_CONTINUE = "All signatures will be cleared and unsaved changes lost. Do you want to continue?";
        public const string IDS_LIBRARY_LOAD_DELETE_GROUP_NAME = "Library";
        public const string IDS_LIBRARY_LOAD_TEMPLATE_QUESTION = "The signatures in the editor will be replaced by the selected library item. Do you want to continue?";
        public const string IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP_TITLE = "Load";
        public const string IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP = "Loads the selected library item into the editor.";
        public const string IDS_LIBRARY_DELETE_TEMPLATE_QUESTION = "Are you sure you want to delete the selected library item?";
        public const string IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP_TITLE = "Delete";
        public const string IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP = "Deletes the selected library item.";

        /// <summary>
        /// GetText reads this table through the indexer, so an id with no entry here and no
        /// configured text throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<EnumEditorCustomizableTexts, string> m_defaults = new Dictionary<EnumEditorCustomizableTexts, string>
        {
            { EnumEditorCustomizableTexts.PropSignatureBox_Top, "Top signature" },
            { EnumEditorCustomizableTexts.PropSignatureBox_Bottom, "Bottom signature" },
            { EnumEditorCustomizableTexts.PropSignatureBox_Left, "Left signature" },
            { EnumEditorCustomizableTexts.PropSignatureBox_Right, "Right signature" },
            { EnumEditorCustomizableTexts.TopSignature, "Top signature" },
            { EnumEditorCustomizableTexts.BottomSignature, "Bottom signature" },
            { EnumEditorCustomizableTexts.SIGNATURE_TEXT_ON_TOP, "Top signature" },
            { EnumEditorCustomizableTexts.SIGNATURE_TEXT_ON_BOTTOM, "Bottom signature" },
            { EnumEditorCustomizableTexts.RibbonLibraryTabDefaultText, "Library" },
            { EnumEditorCustomizableTexts.IDS_HTML_LIBRARY_CAPTION, "Library" },
            { EnumEditorCustomizableTexts.LoadFromLibraryButton, "Load" },
            { EnumEditorCustomizableTexts.DeleteFromLibraryButton, "Delete" }
        };

        private IEditorStartupConfig m_config;

        /// <summary>
        /// All callers share the instance from CSingletonT, so the configuration passed to
        /// Initialize applies to every one of them.
        /// </summary>
        public static CDynamicTexts Instance
        {
            get { return CSingletonT<CDynamicTexts>.Instance; }
        }

        /// <summary>
        /// May be called again to replace the configuration; passing null returns every text to the
        /// built-in defaults.
        /// </summary>
        public void Initialize(IEditorStartupConfig config)
        {
            m_config = config;
        }

        public string ProductName
        {
            // Without a configuration, the name comes from Application.ProductName of the running
            // application.
            get { return m_config == null ? Application.ProductName : m_config.CommonConfig.ProductName; }
        }

        /// <summary>
        /// The configuration's text, or the editor's own.
        /// </summary>
        public string GetText(EnumEditorCustomizableTexts textId)
        {
            string strText;
            if (GetCustomText(textId, out strText))
            {
                return strText;
            }
            // Reached both when no configuration is set and when the configuration has no text for
            // this id.
            return m_defaults[textId];
        }

        /// <summary>
        /// The control's text is replaced only when the configuration has its own text.
        /// </summary>
        public void SetControlText(EnumEditorCustomizableTexts textId, Control control)
        {
            string strText;
            if (GetCustomText(textId, out strText))
            {
                // Without custom text the control keeps whatever text it already has.
                control.Text = strText;
            }
        }

        private bool GetCustomText(EnumEditorCustomizableTexts textId, out string strText)
        {
            strText = null;
            // Each check short-circuits, so a missing configuration or text table returns false
            // with strText still null. Otherwise the configuration's lookup decides both the
            // result and the text.
            return m_config != null && m_config.Texts != null && m_config.Texts.GetEditorCustomizableText(textId, out strText);
        }
    }
}
