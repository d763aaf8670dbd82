namespace JalreRia.Common
{
    /// <summary>
    /// A part of a disclaimer. Top and Bottom exist in every format, Left and Right in HTML only.
    /// The e-prefixed names are the same parts.
    /// </summary>
    public enum SignaturePart
    {
        Top,
        Bottom,
        Left,
        Right,
        BothParts,
        ePartTop = Top,
        ePartBottom = Bottom,
        ePartLeft = Left,
        ePartRight = Right
    }

    /// <summary>
    /// The format of a disclaimer; HTML, RTF and PlainText are the same formats under other names.
    /// </summary>
    public enum DisclaimerFormat
    {
        Html,
        Rtf,
        Text,
        HTML = Html,
        RTF = Rtf,
        PlainText = Text
    }

    /// <summary>
    /// The ribbon items whose checked state the panels report. Each part's show/hide item has one
    /// value under the names the HTML, RTF and plain-text panels use.
    /// </summary>
    public enum EditorRibbonItems
    {
        ExtendedElementTop,
        ExtendedElementBottom,
        ExtendedElementLeft,
        ExtendedElementRight,
        CmdSignaturesPreview,
        HtmlDesignView,
        HtmlSourceView,
        eShowTopSignature = ExtendedElementTop,
        eShowBottomSignature = ExtendedElementBottom,
        eShowLeftSignature = ExtendedElementLeft,
        eShowRightSignature = ExtendedElementRight,
        itemTopDisclaimer = ExtendedElementTop,
        itemBottomDisclaimer = ExtendedElementBottom,
        TopDisclaimer_View = ExtendedElementTop,
        BottomDisclaimer_View = ExtendedElementBottom
    }

    /// <summary>
    /// The editor's texts a startup configuration may replace.
    /// </summary>
    public enum EnumEditorCustomizableTexts
    {
        PropSignatureBox_Top,
        PropSignatureBox_Bottom,
        PropSignatureBox_Left,
        PropSignatureBox_Right,
        TopSignature,
        BottomSignature,
        SIGNATURE_TEXT_ON_TOP,
        SIGNATURE_TEXT_ON_BOTTOM,
        RibbonLibraryTabDefaultText,
        IDS_HTML_LIBRARY_CAPTION,
        LoadFromLibraryButton,
        DeleteFromLibraryButton
    }
}
