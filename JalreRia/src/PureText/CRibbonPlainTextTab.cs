using System.Collections.Generic;
using C2Common;
using JalreRia.Common;
using JalreRia.Common.Commands;

namespace JalreRia.PureText
{
    /// <summary>
    /// The plain-text tab: top and bottom parts, placeholders, conversion, preview, save.
    /// </summary>
    public class CRibbonPlainTextTab : CRibbonEditorTab
    {
        public CRibbonPlainTextTab(IEditorStartupConfig startupConfig)
            : base(startupConfig, CDynamicTexts.IDS_PLAIN_TEXT_TAB_CAPTION, CCmdSwitchToEditor.EditorType.Text)
        {
            AddPartsPanel(false);
            AddPlaceholdersPanel();
            List<KeyValuePair<string, CCmdConvertSignatureTo.ConversionType>> conversions = new List<KeyValuePair<string, CCmdConvertSignatureTo.ConversionType>>();
            conversions.Add(To("To HTML", CCmdConvertSignatureTo.ConversionType.PureTextToHtml));
            if (startupConfig.RTFEnabled) conversions.Add(To("To RTF", CCmdConvertSignatureTo.ConversionType.PureTextToRtf));
            AddConvertPanel(conversions.ToArray());
            AddPreviewAndSavePanels(DisclaimerFormat.Text);
        }
    }

    /// <summary>
    /// The autoresponder editor's plain-text tab; it takes the editor's state commands directly.
    /// </summary>
    public class CRibbonAutoresponderPlainTextTab : CRibbonPlainTextTab
    {
        public CRibbonAutoresponderPlainTextTab(IEditorStartupConfig startupConfig) : base(startupConfig)
        {
        }

        public void OnUpdateCommandState(ICmd state)
        {
            ProcessCommand(this, state);
        }
    }
}

namespace JalreRia.HTML
{
    /// <summary>
    /// The autoresponder editor's HTML tab; it takes the editor's state commands directly.
    /// </summary>
    public class CRibbonAutoresponderHtmlTab : CRibbonHtmlTab
    {
        public CRibbonAutoresponderHtmlTab(IEditorStartupConfig startupConfig) : base(startupConfig)
        {
        }

        public void OnUpdateCommandState(ICmd state)
        {
            ProcessCommand(this, state);
        }
    }
}
