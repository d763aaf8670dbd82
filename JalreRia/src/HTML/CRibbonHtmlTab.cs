/*
 * Builds the HTML ribbon tab by calling the base helpers in order, so the panels read View,
 * Signature parts (all four), Insert, Convert, Preview and Close. Conversion buttons appear only
 * for the formats the startup config enables; when neither RTF nor plain text is enabled,
 * AddConvertPanel adds no panel.
 */
using JalreRia.Common;
using JalreRia.Common.Commands;
using JalreRia.HTML.Commands;

namespace JalreRia.HTML
{
    /// <summary>
    /// The HTML tab: design/source view, the four parts, placeholders, conversion to the other
    /// formats, preview, save.
    /// </summary>
    public class CRibbonHtmlTab : CRibbonEditorTab
    {
        public CRibbonHtmlTab(IEditorStartupConfig startupConfig)
            : base(startupConfig, CDynamicTexts.IDS_HTML_TAB_CAPTION, CCmdSwitchToEditor.EditorType.Html)
        {
            FluentUI.RibbonPanel view = AddPanel("View");
            // Design starts checked and Source unchecked, matching the design view as the starting
            // view.
            AddCheckButton(view, "Design", Properties.Resources.edit_32x32, EditorRibbonItems.HtmlDesignView, true, b => new CCmdChangeViewToHtmlDesign());
            FluentUI.RibbonButton source = AddCheckButton(view, "Source", Properties.Resources.RemoveTextTag_32x32, EditorRibbonItems.HtmlSourceView, false, b => new CCmdChangeViewToHtmlSource());
            // This handler runs after the base click handler and sends two state commands. This
            // tab's ProcessCommand receives them, checking Source and unchecking Design, so the
            // pair behaves like radio buttons when Source is clicked.
            source.Click += delegate
            {
                Send(new CCmdStateCheckRibbonItem(EditorRibbonItems.HtmlSourceView, true));
                Send(new CCmdStateCheckRibbonItem(EditorRibbonItems.HtmlDesignView, false));
            };
            AddPartsPanel(true);
            AddPlaceholdersPanel();
            var conversions = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, CCmdConvertSignatureTo.ConversionType>>();
            if (startupConfig.RTFEnabled) conversions.Add(To("To RTF", CCmdConvertSignatureTo.ConversionType.HtmlToRtf));
            if (startupConfig.PlainTextEnabled) conversions.Add(To("To plain text", CCmdConvertSignatureTo.ConversionType.HtmlToPureText));
            AddConvertPanel(conversions.ToArray());
            AddPreviewAndSavePanels(DisclaimerFormat.Html);
        }
    }
}
