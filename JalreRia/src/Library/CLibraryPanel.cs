/*
 * Hosts a library control and reacts to editor commands: InitializePanel sets up the control,
 * registers a handler per command type in a method container, and subscribes to the editor
 * dispatcher, so every dispatched command passes through ProcessCommand to the container. Only
 * template deletion is registered; the remaining members forward to the inner control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using C2Common.Multimethods;
using JalreRia.Common;
using JalreRia.Settings;
using IE = Common;
using JalreRia.Common.Commands;
using C2Common;

namespace JalreRia.Library
{
    public partial class CLibraryPanel : UserControl
    {
        CMethodsContainer<ICmd> m_processingMethods = new CMethodsContainer<ICmd>() ;


        public CLibraryPanel()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Must run before commands reach this panel; each call adds another dispatcher
        /// subscription and another registration.
        /// </summary>
        public void InitializePanel(IEditorStartupConfig startupConfig)
        {
            this.m_wndLibraryControl.Initialize(startupConfig);

            m_processingMethods.Add(new CMethodPtr<CCmdDeleteSelectedTemplate, ICmd>(this.ProcessCommand)) ;
            IE.CCommandDispatchers.Instance.Editor.OnCommandReceived += this.ProcessCommand;

        }

        #region ICommandClient Members

        public void ProcessCommand(object sender, ICmd command)
        {
            m_processingMethods.Invoke(command);
        }

        #endregion

        #region Public Functions
        public CLibraryItem SelectedItem
        {
            get {return m_wndLibraryControl.GetSelectedItem(); }
        }
        #endregion
        
        #region Process recived commands.

        /// <summary>
        /// Reached only through the container entry added in InitializePanel.
        /// </summary>
        private void ProcessCommand(CCmdDeleteSelectedTemplate cmd)
        {
            m_wndLibraryControl.DeleteSelectedItem(); 
        }

     
        #endregion

        #region methods used by external comonents
        internal void AddItem(CLibraryItem item)
        {
            m_wndLibraryControl.AddItem(item);
        }

        public List<string> LibraryItems
        {
            get{ return m_wndLibraryControl.GetItemNamesList();}
        }
        #endregion
    }
}
