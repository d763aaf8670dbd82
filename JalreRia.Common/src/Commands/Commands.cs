using C2Common;

namespace JalreRia.Common.Commands
{
    /// <summary>
    /// A command that reports state (to the ribbon and panels) rather than asking for work.
    /// </summary>
    public interface ICmdBackground : ICmd
    {
    }

    /// <summary>Saves the editor's contents into the startup configuration.</summary>
    public class CCmdSave : ICmd
    {
    }

    /// <summary>Saves and closes the editor.</summary>
    public class CCmdSaveAndClose : ICmd
    {
    }

    /// <summary>Clears every signature.</summary>
    public class CCmdNew : ICmd
    {
    }

    public class CCmdExportTemplateToLibrary : ICmd
    {
    }

    public class CCmdLoadSignatureFromLibrary : ICmd
    {
    }

    public class CCmdDeleteSelectedTemplate : ICmd
    {
    }

    public class CCmdStateClearPropertiesPanel : ICmdBackground
    {
    }

    public class CCmdStateClearStatusPanel : ICmdBackground
    {
    }

    /// <summary>Activates the ribbon tab with this caption.</summary>
    public class CCmdSwitchToTab : ICmd
    {
        public CCmdSwitchToTab(string strName)
        {
            Name = strName;
        }

        public string Name { get; private set; }
    }

    /// <summary>Shows the editor of one format, or the library.</summary>
    public class CCmdSwitchToEditor : ICmd
    {
        public enum EditorType
        {
            Html,
            Rtf,
            Text,
            Library
        }

        public CCmdSwitchToEditor(EditorType type)
        {
            Type = type;
        }

        public EditorType Type { get; private set; }
    }

    /// <summary>Checks or unchecks a ribbon item.</summary>
    public class CCmdStateCheckRibbonItem : ICmdBackground
    {
        public CCmdStateCheckRibbonItem(EditorRibbonItems item, bool bChecked)
        {
            Item = item;
            Checked = bChecked;
        }

        public EditorRibbonItems Item { get; private set; }
        public bool Checked { get; private set; }
    }

    /// <summary>Shows or hides a signature part.</summary>
    public class CCmdSignaturePartView : ICmd
    {
        public CCmdSignaturePartView(SignaturePart part, bool bVisible)
        {
            SignaturePart = part;
            Visible = bVisible;
        }

        public SignaturePart SignaturePart { get; private set; }
        public bool Visible { get; private set; }
    }

    /// <summary>Opens the signatures preview on a format's tab, or closes it.</summary>
    public class CCmdSignaturesPreview : ICmd
    {
        public CCmdSignaturesPreview(DisclaimerFormat format)
        {
            Format = format;
        }

        public DisclaimerFormat Format { get; private set; }
    }

    /// <summary>Converts the visible parts of one format into another.</summary>
    public class CCmdConvertSignatureTo : ICmd
    {
        public enum ConversionType
        {
            HtmlToRtf,
            HtmlToPureText,
            RtfToHtml,
            RtfToPureText,
            PureTextToHtml,
            PureTextToRtf
        }

        public CCmdConvertSignatureTo(ConversionType type)
        {
            Type = type;
        }

        public ConversionType Type { get; private set; }
    }

    /// <summary>Puts an imported signature into one part of a format.</summary>
    public class CCmdImportSignature : ICmd
    {
        public CCmdImportSignature(DisclaimerFormat format, SignaturePart part, string strValue)
        {
            Format = format;
            Part = part;
            Value = strValue;
        }

        public DisclaimerFormat Format { get; private set; }
        public SignaturePart Part { get; private set; }
        public string Value { get; private set; }
    }

    /// <summary>Inserts a placeholder at the caret of the active editor.</summary>
    public class CCmdInsertPlaceholder : ICmd
    {
        public CCmdInsertPlaceholder(IPlaceholderDesc placeholder)
        {
            Placeholder = placeholder;
        }

        public IPlaceholderDesc Placeholder { get; private set; }
    }

    public enum UndoRedoCmd
    {
        Undo,
        Redo
    }

    public class CCmdUndoRedo : ICmd
    {
        public CCmdUndoRedo(UndoRedoCmd cmd)
        {
            Command = cmd;
        }

        public UndoRedoCmd Command { get; private set; }
    }

    /// <summary>Shows an element in the properties panel.</summary>
    public class CCmdStateSetPropertiesPanelObject : ICmdBackground
    {
        public CCmdStateSetPropertiesPanelObject(ISelectedObjectDesc selectedObject)
        {
            SelectedObject = selectedObject;
        }

        public ISelectedObjectDesc SelectedObject { get; private set; }
    }
}
