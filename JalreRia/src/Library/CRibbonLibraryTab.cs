/*
 * Builds a ribbon tab whose panel and buttons are created only the first time its active state
 * changes. After that it switches the editor to the library view whenever the tab becomes active.
 * Its two buttons ask for confirmation in a message box before sending delete or load commands
 * through the shared editor command dispatcher. Loading sends a change to HTML design view before
 * the load command. Every handler swallows exceptions, so an error from a dialog or the dispatcher
 * does not leave the handler.
 */
using System;
using FluentUI;
using JalreRia.Library;
using Common;
using JalreRia.Common;
using JalreRia.Common.Commands;
using System.Windows.Forms;
using JalreRia.HTML.Commands;
using C2Common;
using C2Common.Patterns;
using C2WinControls;

namespace JalreRia.Library
{
    public class CRibbonLibraryTab : RibbonTab
    {
        /// <summary>
        /// Guards the lazy build in CreateControlsLazyBinding. It is set only after CreateControls
        /// returns, so a build that throws is retried on the next activation change.
        /// </summary>
        private bool m_loaded = false;
        private IEditorStartupConfig m_startupConfig;
        public CRibbonLibraryTab(IEditorStartupConfig startupConfig)
        {
            m_startupConfig = startupConfig;
            this.Text = CSingletonT<CDynamicTexts>.Instance.GetText(EnumEditorCustomizableTexts.RibbonLibraryTabDefaultText);
            // Removed again in Dispose so the tab does not stay subscribed to its own event.
            this.ActiveChanged += OnActiveChanged;

        }

        protected override void Dispose(bool disposing)
        {
            this.ActiveChanged -= OnActiveChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on every ActiveChanged, including deactivation. The controls are built on the first
        /// change either way, but the switch command is sent only when the tab is now active.
        /// </summary>
        void OnActiveChanged(object sender, EventArgs e)
        {
            try
            {
                CreateControlsLazyBinding();
                if (Active)
                {
                    CCommandDispatchers.Instance.Editor.SendCommand(this,
                                                                    new
                                                                        CCmdSwitchToEditor(
                                                                        CCmdSwitchToEditor.EditorType.Library));
                }
            }
            catch
            {
            }
        }



        private void CreateControlsLazyBinding()
        {
            if (m_loaded)
            {
                return;
            }
            // The using block disposes the wait cursor even if building the controls throws.
            using (new CWaitCursor())
            {
                CreateControls();
            }
            m_loaded = true;
        }

        private void CreateControls()
        {
            CreateActionsPanel();
        }

       

        

        private void CreateActionsPanel()
        {
            RibbonPanel wndLibrary = new RibbonPanel();
            wndLibrary.ButtonMoreVisible = false;
            wndLibrary.Tag = null;
            // The group title comes from a static text, while the button captions go through
            // GetText and its customizable-text lookup.
            wndLibrary.Text = CDynamicTexts.IDS_LIBRARY_LOAD_DELETE_GROUP_NAME;
            wndLibrary.Visibility = RibbonElementVisibility.Visible;

            RibbonButton wndLoadTemplateButton = new RibbonButton();
            wndLibrary.Items.Add(wndLoadTemplateButton);
            wndLoadTemplateButton.Text = CSingletonT<CDynamicTexts>.Instance.GetText(EnumEditorCustomizableTexts.LoadFromLibraryButton);
            wndLoadTemplateButton.Click += OnLoadTemplate_Click;
            wndLoadTemplateButton.SmallImage = Properties.Resources.LibraryImport_16x16;
            wndLoadTemplateButton.Image = Properties.Resources.LibraryImport_32x32;
            wndLoadTemplateButton.ToolTipTitle = CDynamicTexts.IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP_TITLE;
            wndLoadTemplateButton.ToolTip = CDynamicTexts.IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP;
            // Gives the large button a minimum width of 80 pixels.
            wndLoadTemplateButton.MinLargeSize = new System.Drawing.Size(80, 0);

            RibbonButton wndDeleteButton = new RibbonButton();
            wndLibrary.Items.Add(wndDeleteButton);
            wndDeleteButton.Text = CSingletonT<CDynamicTexts>.Instance.GetText(EnumEditorCustomizableTexts.DeleteFromLibraryButton);
            wndDeleteButton.Click += OnDeleteTemplate_Click;
            wndDeleteButton.Image = Properties.Resources.LibraryDelete_32x32;
            wndDeleteButton.SmallImage = Properties.Resources.LibraryDelete_16x16;
            wndDeleteButton.ToolTipTitle = CDynamicTexts.IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP_TITLE;
            wndDeleteButton.ToolTip = CDynamicTexts.IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP;


            // The panel is added to the tab only after both buttons are fully configured.
            Panels.Add(wndLibrary);

        }

        void OnDeleteTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // Any answer other than Yes leaves the library untouched.
                if(DialogResult.Yes != 
                        MessageBox.Show(
                                CDynamicTexts.IDS_LIBRARY_DELETE_TEMPLATE_QUESTION, 
                                CSingletonT<CDynamicTexts>.Instance.ProductName ,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question
                            )
                    )
                {
                    return;
                }
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdDeleteSelectedTemplate());
            }
            catch
            {
            }

        }
        void OnLoadTemplate_Click(object sender, EventArgs e)
         {
             try
             {
                 // Only OK goes ahead. Cancel returns before any command is sent.
                 if (DialogResult.OK != 
                        MessageBox.Show(
                                CDynamicTexts.IDS_LIBRARY_LOAD_TEMPLATE_QUESTION, 
                                CSingletonT<CDynamicTexts>.Instance.ProductName,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question
                        )
                    )
                 {
                    return;
                 }
                // The view change is sent before the load command, so the loaded template arrives
                // in HTML design view.
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeViewToHtmlDesign());
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdLoadSignatureFromLibrary());
                  
             }
             catch
             {
             }
         }
        

    }
}
