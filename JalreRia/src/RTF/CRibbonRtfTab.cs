/*
 * Builds the RTF ribbon tab from the base helpers: Top and Bottom parts, placeholders,
 * conversions, preview for RTF, and save. HTML conversion is always offered and plain text only
 * when enabled, so the Convert panel is never empty.
 */
using System.Collections.Generic;
using JalreRia.Common;
using JalreRia.Common.Commands;

namespace JalreRia.RTF
{
    /// <summary>
    /// The RTF tab: top and bottom parts, placeholders, conversion, preview, save.
    /// </summary>
    public class CRibbonRtfTab : CRibbonEditorTab
    {
        public CRibbonRtfTab(IEditorStartupConfig startupConfig)
            : base(startupConfig, CDynamicTexts.IDS_RTF_TAB_CAPTION, CCmdSwitchToEditor.EditorType.Rtf)
        {
            // Passing false omits the Left and Right buttons, in line with the RTF preview, which
            // uses only the top and bottom parts.
            AddPartsPanel(false);
            AddPlaceholdersPanel();
            List<KeyValuePair<string, CCmdConvertSignatureTo.ConversionType>> conversions = new List<KeyValuePair<string, CCmdConvertSignatureTo.ConversionType>>();
            conversions.Add(To("To HTML", CCmdConvertSignatureTo.ConversionType.RtfToHtml));
            if (startupConfig.PlainTextEnabled) conversions.Add(To("To plain text", CCmdConvertSignatureTo.ConversionType.RtfToPureText));
            AddConvertPanel(conversions.ToArray());
            AddPreviewAndSavePanels(DisclaimerFormat.Rtf);
        }
    }
}
