using System.Collections.Generic;
using System.Drawing;
using SELRANO.Shared.Settings;
using JalreRia.Settings;

namespace JalreRia.Common
{
    /// <summary>
    /// What the editor is started with: the templates it edits, which formats it offers, its
    /// texts, links and placeholders.
    /// </summary>
    public interface IEditorStartupConfig
    {
        CDisclaimerTemplatesHtml TemplatesHtml { get; }
        CDisclaimerTemplatesRtf TemplatesRtf { get; }
        CDisclaimerTemplatesPureText TemplatesPureText { get; }
        bool RTFEnabled { get; }
        bool PlainTextEnabled { get; }
        bool InfoLabelsVisible { get; }
        global::Common.EnumMailFormat EditorStartupFormat { get; }
        IEditorCommonConfig CommonConfig { get; }
        IEditorStartupConfigUrls Urls { get; }
        IEditorStartupConfigTexts Texts { get; }
        IPlaceholdersPrototypes Placeholders { get; }
    }

    public interface IEditorCommonConfig
    {
        string ProductName { get; }
    }

    public interface IEditorStartupConfigUrls
    {
        string UrlHelpTemplateEditorConvert { get; }
    }

    /// <summary>
    /// Texts that replace the editor's own; false when the configuration keeps the default.
    /// </summary>
    public interface IEditorStartupConfigTexts
    {
        bool GetEditorCustomizableText(EnumEditorCustomizableTexts textId, out string strText);
    }

    /// <summary>
    /// A configuration that keeps the library somewhere other than the default file.
    /// </summary>
    public interface ILibraryStartupConfig
    {
        ILibraryItemsLoader LibraryItemsLoader { get; }
        bool UseEmptyMailFakeForPreview { get; }
    }

    public interface ILibraryItemsLoader
    {
        string ConfFilePath { get; }
        CLibraryItems Load();
        void Store(CLibraryItems items);
    }

    /// <summary>
    /// Supplies the ribbon: tabs, quick-access buttons and the main menu.
    /// </summary>
    public interface IRibbonExt
    {
        void Initialize(IEditorStartupConfig editorConfig);
        List<FluentUI.RibbonTab> Tabs { get; }
        bool QuickAccessBarDropDownMenuButtonVisible { get; }
        List<FluentUI.RibbonItem> QuickAccessBarItems { get; }
        List<FluentUI.RibbonItem> MainMenuItems { get; }
        Image MainMenuImage { get; }
    }

    /// <summary>
    /// The element selected in an editor, with the element that contains it.
    /// </summary>
    public interface ISelectedObjectDesc
    {
        object ID { get; }
        ISelectedObjectDesc Parent { get; }
    }

    /// <summary>
    /// A placeholder that can be inserted: its name in the menu and the text inserted.
    /// </summary>
    public interface IPlaceholderDesc
    {
        string DisplayName { get; }
        string Value { get; }
    }

    /// <summary>
    /// A named group of placeholders and sub-groups.
    /// </summary>
    public interface IPlaceholdersPrototypes : IEnumerable<IPlaceholderDesc>
    {
        string Name { get; }
        IEnumerable<IPlaceholdersPrototypes> SubContainers { get; }
    }
}
