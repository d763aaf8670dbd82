/*
 * Serves as the base for the per-format ribbon tabs, and routes all their traffic through the
 * shared Editor command dispatcher: buttons send commands through Send, and ProcessCommand listens
 * to the same dispatcher to mirror check states. Subclasses call the Add helpers in their
 * constructors, and because each AddPanel appends a panel, the call order sets the panel order.
 * m_checkItems links ribbon item ids to buttons, so a state command sent by an editor panel finds
 * the button to update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FluentUI;
using C2Common;
using JalreRia.Common;
using JalreRia.Common.Commands;

namespace JalreRia
{
    /// <summary>
    /// A format's ribbon tab: activating it shows that format's editor; its buttons send the
    /// editor commands, and check buttons follow the CCmdStateCheckRibbonItem states the panels
    /// send. The HTML, RTF and plain-text tabs add their panels through the helpers here.
    /// </summary>
    public abstract class CRibbonEditorTab : RibbonTab
    {
        /// <summary>
        /// Subclasses read the offered placeholders and the enabled formats from this config.
        /// </summary>
        protected readonly IEditorStartupConfig m_startupConfig;
        /// <summary>
        /// Holds one button per item id; a later AddCheckButton for the same id replaces the
        /// earlier entry.
        /// </summary>
        private readonly Dictionary<EditorRibbonItems, RibbonButton> m_checkItems = new Dictionary<EditorRibbonItems, RibbonButton>();
        private readonly CCmdSwitchToEditor.EditorType m_editorType;

        protected CRibbonEditorTab(IEditorStartupConfig startupConfig, string strText, CCmdSwitchToEditor.EditorType editorType)
        {
            m_startupConfig = startupConfig;
            m_editorType = editorType;
            Text = strText;
            ActiveChanged += OnActiveChanged;
            // The dispatcher is a shared singleton, so every tab receives every command sent on
            // it, including commands that other tabs send.
            global::Common.CCommandDispatchers.Instance.Editor.OnCommandReceived += ProcessCommand;
        }

        private void OnActiveChanged(object sender, EventArgs e)
        {
            // Only activation sends the switch command; deactivation sends nothing.
            if (Active)
            {
                Send(new CCmdSwitchToEditor(m_editorType));
            }
        }

        /// <summary>
        /// Checks the buttons a state command names.
        /// </summary>
        public void ProcessCommand(object sender, ICmd command)
        {
            CCmdStateCheckRibbonItem state = command as CCmdStateCheckRibbonItem;
            RibbonButton button;
            // Commands of other types, and items this tab did not register, are ignored, so each
            // tab updates only its own buttons.
            if (state != null && m_checkItems.TryGetValue(state.Item, out button))
            {
                button.Checked = state.Checked;
            }
        }

        protected static void Send(ICmd command)
        {
            // Commands go out with a null sender.
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(null, command);
        }

        protected RibbonPanel AddPanel(string strText)
        {
            RibbonPanel panel = new RibbonPanel(strText);
            Panels.Add(panel);
            return panel;
        }

        protected RibbonButton AddButton(RibbonPanel panel, string strText, Image image, Func<ICmd> command)
        {
            RibbonButton button = new RibbonButton();
            button.Text = strText;
            button.Image = image;
            // The factory runs at click time, so each click builds a fresh command from the
            // button's current state.
            button.Click += delegate { Send(command()); };
            panel.Items.Add(button);
            return button;
        }

        /// <summary>
        /// A button whose checked state follows the item's state commands.
        /// </summary>
        protected RibbonButton AddCheckButton(RibbonPanel panel, string strText, Image image, EditorRibbonItems item, bool bChecked, Func<bool, ICmd> command)
        {
            // The variable is declared first so the lambda can capture it. On a click, the lambda
            // negates the current state: with Top checked, a click sends
            // CCmdSignaturePartView(Top, false). The checked mark then changes only through a
            // state command from the editor or through CheckOnClick.
            RibbonButton button = null;
            button = AddButton(panel, strText, image, () => command(!button.Checked));
            button.Checked = bChecked;
            // Registers the button so that ProcessCommand can update it.
            m_checkItems[item] = button;
            return button;
        }

        /// <summary>
        /// Show/hide buttons for the parts; the panel refuses to hide the last visible one.
        /// </summary>
        protected void AddPartsPanel(bool bLeftRight)
        {
            // Every part starts checked, meaning visible; the HTML tab passes true and gets all
            // four parts, while the RTF tab passes false and gets only Top and Bottom.
            RibbonPanel panel = AddPanel("Signature parts");
            AddCheckButton(panel, "Top", Properties.Resources.DisclaimerTop_31x46, EditorRibbonItems.ExtendedElementTop, true, b => new CCmdSignaturePartView(SignaturePart.Top, b));
            AddCheckButton(panel, "Bottom", Properties.Resources.DisclaimerBottom_31x46, EditorRibbonItems.ExtendedElementBottom, true, b => new CCmdSignaturePartView(SignaturePart.Bottom, b));
            if (bLeftRight)
            {
                AddCheckButton(panel, "Left", Properties.Resources.DisclaimerLeft_31x46, EditorRibbonItems.ExtendedElementLeft, true, b => new CCmdSignaturePartView(SignaturePart.Left, b));
                AddCheckButton(panel, "Right", Properties.Resources.DisclaimerRight_31x46, EditorRibbonItems.ExtendedElementRight, true, b => new CCmdSignaturePartView(SignaturePart.Right, b));
            }
        }

        /// <summary>
        /// The placeholders the configuration offers, in a drop-down.
        /// </summary>
        protected void AddPlaceholdersPanel()
        {
            // No Insert panel is added when the config offers no placeholders.
            if (m_startupConfig.Placeholders == null) return;
            Telerik.WinControls.UI.RadDropDownButton wndDropDown = new Telerik.WinControls.UI.RadDropDownButton();
            wndDropDown.Text = "Placeholder";
            wndDropDown.Size = new Size(90, 60);
            wndDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // The popup menu is built once, here. Each menu item's Tag must hold an ICmd, because
            // the click handler casts the sender to RadItem and sends its Tag.
            new CPlaceholdersPopupBuilder(m_startupConfig.Placeholders, wndDropDown.DropDownButtonElement,
                (s, e) => Send((ICmd)((Telerik.WinControls.RadItem)s).Tag)).Proceed();
            RibbonHost host = new RibbonHost();
            // The RibbonHost wraps the drop-down control so it can sit inside a ribbon panel.
            host.HostedControl = wndDropDown;
            AddPanel("Insert").Items.Add(host);
        }

        protected void AddConvertPanel(params KeyValuePair<string, CCmdConvertSignatureTo.ConversionType>[] conversions)
        {
            // This avoids adding an empty Convert panel.
            if (conversions.Length == 0) return;
            RibbonPanel panel = AddPanel("Convert");
            foreach (KeyValuePair<string, CCmdConvertSignatureTo.ConversionType> conversion in conversions)
            {
                // Each button's lambda captures its own conversion type.
                CCmdConvertSignatureTo.ConversionType type = conversion.Value;
                AddButton(panel, conversion.Key, Properties.Resources.Convert_32x32, () => new CCmdConvertSignatureTo(type));
            }
        }

        /// <summary>
        /// A shorthand that keeps the subclasses' conversion lists short.
        /// </summary>
        protected static KeyValuePair<string, CCmdConvertSignatureTo.ConversionType> To(string strText, CCmdConvertSignatureTo.ConversionType type)
        {
            return new KeyValuePair<string, CCmdConvertSignatureTo.ConversionType>(strText, type);
        }

        /// <summary>
        /// Preview (opens or closes the preview on this format) and Save &amp; Close.
        /// </summary>
        protected void AddPreviewAndSavePanels(DisclaimerFormat format)
        {
            // Preview starts unchecked and toggles itself through CheckOnClick. Its command
            // ignores the checked value and always carries the format, while state commands for
            // CmdSignaturesPreview can reset the check.
            AddCheckButton(AddPanel("Preview"), "Preview", Properties.Resources.Preview_32x32, EditorRibbonItems.CmdSignaturesPreview, false, b => new CCmdSignaturesPreview(format)).CheckOnClick = true;
            AddButton(AddPanel("Close"), "Save && Close", Properties.Resources.Save48x48, () => new CCmdSaveAndClose());
        }
    }
}
