using C2Common;
using JalreRia.Common;
using JalreRia.Common.Commands;

namespace JalreRia.HTML.Commands
{
    /// <summary>Shows the HTML parts in design view.</summary>
    public class CCmdChangeViewToHtmlDesign : ICmd
    {
    }

    /// <summary>Shows the HTML parts as source.</summary>
    public class CCmdChangeViewToHtmlSource : ICmd
    {
    }

    /// <summary>Reloads the design view from its own source.</summary>
    public class CCmdReloadHtmlDesingView : ICmd
    {
    }

    /// <summary>
    /// The state of the HTML part being edited in design view: which part, undo/redo, and the
    /// element at the caret.
    /// </summary>
    public class CCmdStateHtmlDesignView : ICmdBackground
    {
        public SignaturePart Placement { get; set; }
        public bool CanUndo { get; set; }
        public bool CanRedo { get; set; }
        public ISelectedObjectDesc SelectedObjectDesc { get; set; }
    }

    /// <summary>The state of the HTML part being edited as source.</summary>
    public class CCmdStateHtmlSourceView : ICmdBackground
    {
        public SignaturePart Placement { get; set; }
        public bool CanUndo { get; set; }
        public bool CanRedo { get; set; }
        public ISelectedObjectDesc SelectedObjectDesc { get; set; }
    }

    /// <summary>Base of the commands that name an HTML element.</summary>
    public abstract class CCmdHtmlElement : ICmd
    {
        protected CCmdHtmlElement(ISelectedObjectDesc element)
        {
            Element = element;
        }

        public ISelectedObjectDesc Element { get; private set; }
    }

    public class CCmdHighlightOnHtmlElement : CCmdHtmlElement
    {
        public CCmdHighlightOnHtmlElement(ISelectedObjectDesc element) : base(element) { }
    }

    public class CCmdHighlightOffHtmlElement : CCmdHtmlElement
    {
        public CCmdHighlightOffHtmlElement(ISelectedObjectDesc element) : base(element) { }
    }

    public class CCmdSelectHtmlElement : CCmdHtmlElement
    {
        public CCmdSelectHtmlElement(ISelectedObjectDesc element) : base(element) { }
    }
}

namespace JalreRia.RTF.Commands
{
    /// <summary>The state of the RTF part being edited.</summary>
    public class CCmdStateRtf : ICmdBackground
    {
        public SignaturePart Placement { get; set; }
        public bool CanUndo { get; set; }
        public bool CanRedo { get; set; }
        public object SelectedObject { get; set; }
    }
}

namespace JalreRia.PureText.Commands
{
    /// <summary>The state of the plain-text part being edited.</summary>
    public class CCmdStateText : ICmdBackground
    {
        public SignaturePart Placement { get; set; }
        public bool CanUndo { get; set; }
        public bool CanRedo { get; set; }
        public object SelectedObject { get; set; }
    }
}
