/*
 * Shows the HTML element path of the current design-view selection as a row of status-strip
 * buttons, root first. The editor dispatcher's CCmdStateHtmlDesignView and
 * CCmdStateClearStatusPanel commands rebuild or clear the row through the overloads registered in
 * m_updateCommands. Hovering a button sends highlight on and off commands, and clicking sends
 * CCmdSelectHtmlElement and raises OnHtmlTagSelected. InitializeStrip supplies the renderer used
 * by the buttons and the background, and it subscribes to whichever dispatcher is set at that
 * moment.
 */
using System;
using System.Collections.Generic;
using JalreRia.Common;
using FluentUI;
using C2WinControls;
using System.Drawing;
using C2Common;
using System.Windows.Forms;
using JalreRia.HTML.Commands;
using System.Reflection;
using JalreRia.Common.Commands;
using Common;
using C2Common.Multimethods;

namespace JalreRia.StatusPanel
{
    public class CControlHtmlTagStrip2 : StatusStrip
    {
        #region Private Members
        private RibbonRenderer m_renderer;
        #endregion

        #region Properties
        /// <summary>
        /// Used both for sending commands and for the subscription made in InitializeStrip, so a
        /// new dispatcher must be set before InitializeStrip to receive its commands.
        /// </summary>
        public C2CommandsDispatcher CommandsDispatcher
        {
            get
            {
                return m_commandsDispatcher;
            }
            set
            {
                this.m_commandsDispatcher = value;
            }
        }
        #endregion

        public CControlHtmlTagStrip2()
        {
            // Defaults to the editor dispatcher; no subscription is made until InitializeStrip.
            m_commandsDispatcher = global::Common.CCommandDispatchers.Instance.Editor;
            this.Disposed += new EventHandler(This_Disposed);

            // Register commands of interest
            m_updateCommands.Add(new CMethodPtr<CCmdStateClearStatusPanel, ICmd>(ProcessCommand));
            // Each entry pairs a state command type with its typed ProcessCommand overload,
            // selected by the delegate's parameter type.
            m_updateCommands.Add(new CMethodPtr<CCmdStateHtmlDesignView, ICmd>(ProcessCommand));
        }

        public void InitializeStrip(RibbonRenderer renderer)
        {
            this.m_renderer = renderer;
            
            // Until this runs, m_renderer is null and OnPaintBackground falls back to the default
            // painting.
            m_commandsDispatcher.OnCommandReceived += ProcessCommand;
        }


        /// <summary>
        /// Event handlers
        /// </summary>
        void This_Disposed(object sender, EventArgs e)
        {
            // Drops the held selection and every OnHtmlTagSelected handler.
            m_value = null;
            m_OnHtmlTagSelectedEvent = null;
        }

        #region Private properties
        /// <summary>
        /// Clears the row, then walks from the selected node up through Parent, inserting each
        /// button at index 0. For example, a selected td inside a tr inside a table yields
        /// &lt;table&gt;, &lt;tr&gt;, &lt;td&gt; from left to right. A null value leaves the strip
        /// empty.
        /// </summary>
        private ISelectedObjectDesc SelectedObject
        {
            set
            {
                m_value = value;
                Items.Clear();
                if (m_value == null)
                {
                    return;
                }

                ISelectedObjectDesc node = m_value;
                while (node != null)
                {
                    Type type = node.GetType();
                    // Read through reflection; nodes without a Tag property are shown as '{DYNAMIC
                    // FIELD}', and those with one show their tag text in angle brackets.
                    PropertyInfo tagProperty = type.GetProperty("Tag");

                    string strTag = "{DYNAMIC FIELD}";
                    if (tagProperty != null)
                    {
                        strTag = "<" + (string)tagProperty.GetValue(node, null) + ">";
                    }

                    CToolStripButton tsButton = new CToolStripButton(m_renderer);
                    tsButton.Text = strTag;
                    tsButton.ToolTipText = node.ID.ToString();
                    // The node is kept on the button so the hover and click handlers can recover
                    // it.
                    tsButton.Tag = node;

                    tsButton.Click += OnButtonClick;
                    tsButton.MouseLeave += OnButtonMouseLeave;
                    tsButton.MouseEnter += OnButtonMouseEnter;

                    Items.Insert(0, tsButton);

                    node = node.Parent;
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Hover failures are swallowed so the status strip never reports errors during mouse
        /// movement.
        /// </summary>
        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            try
            {
                CToolStripButton tsBtn = sender as CToolStripButton;
                if (tsBtn == null)
                {
                    return;
                }
                ISelectedObjectDesc node = tsBtn.Tag as ISelectedObjectDesc;
                if (node == null)
                {
                    return;
                }
                HtmlTagHighlightOn(node);
            }
            catch
            {
            }
        }
        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            try
            {
                CToolStripButton tsBtn = sender as CToolStripButton;
                if (tsBtn == null)
                {
                    return;
                }
                ISelectedObjectDesc node = tsBtn.Tag as ISelectedObjectDesc;
                if (node == null)
                {
                    return;
                }
                HtmlTagHighlightOff(node);
            }
            catch
            {
            }
        }
        private void HtmlTagHighlightOn(ISelectedObjectDesc selectedObject)
        {
            CCmdHighlightOnHtmlElement cmd = new CCmdHighlightOnHtmlElement(selectedObject);
            m_commandsDispatcher.SendCommand(this, cmd);
        }
        private void HtmlTagHighlightOff(ISelectedObjectDesc selectedObject)
        {
            CCmdHighlightOffHtmlElement cmd = new CCmdHighlightOffHtmlElement(selectedObject);
            m_commandsDispatcher.SendCommand(this, cmd);
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            try
            {
                CToolStripButton tsBtn = sender as CToolStripButton;
                if (tsBtn == null)
                {
                    return;
                }
                ISelectedObjectDesc node = tsBtn.Tag as ISelectedObjectDesc;
                if (node == null)
                {
                    return;
                }
                // The hover highlight is switched off before selecting so it does not remain on
                // the element.
                HtmlTagHighlightOff(node);
                HtmlTagSelected(node);
            }
            catch (Exception ex)
            {
                // Unlike the hover handlers, a failed click is shown to the user.
                CDlgErrorReport.Show("Failed to select content.", ex);
            }
        }
        private void HtmlTagSelected(ISelectedObjectDesc selectedObject)
        {
            CCmdSelectHtmlElement cmd = new CCmdSelectHtmlElement(selectedObject);
            m_commandsDispatcher.SendCommand(this, cmd);

            // Local subscribers are notified after the select command has been sent through the
            // dispatcher.
            if (m_OnHtmlTagSelectedEvent != null)
            {
                m_OnHtmlTagSelectedEvent(selectedObject);
            }
        }
        #endregion

        #region ICommandsSubscriber Members
        private CMethodsContainer<ICmd> m_updateCommands = new CMethodsContainer<ICmd>();
        private void ProcessCommand(object sender, ICmd state)
        {
            // Entry point for the dispatcher; the container invokes the overload registered for
            // the command's type.
            m_updateCommands.Invoke(state);
        }
        private void ProcessCommand(CCmdStateHtmlDesignView state)
        {
            SelectedObject = state.SelectedObjectDesc;

        }
        private void ProcessCommand(CCmdStateClearStatusPanel state)
        {
            SelectedObject = null;

        }
        #endregion

        /// <summary>
        /// Paints the caption-bar background only when the renderer is a
        /// RibbonProfessionalRenderer; otherwise the default background is drawn. Painting errors
        /// are swallowed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                RibbonProfessionalRenderer renderer = m_renderer as RibbonProfessionalRenderer;
                if (renderer == null)
                {
                    base.OnPaintBackground(e);
                    return;
                }

                renderer.DrawCaptionBarBackground(e.ClipRectangle, e.Graphics);
            }
            catch
            {
            }
        }

        public delegate void ActionOnHtmlTag(ISelectedObjectDesc selectedObject);
        /// <summary>
        /// Most recent selection set through SelectedObject; null when the strip is cleared or
        /// disposed.
        /// </summary>
        private ISelectedObjectDesc m_value;
        private ActionOnHtmlTag m_OnHtmlTagSelectedEvent;
        private C2CommandsDispatcher m_commandsDispatcher;

        /// <summary>
        /// The add and remove accessors update the delegate without a lock. Each pass combines or
        /// removes against a snapshot, and CompareExchange stores the result only if the field
        /// still holds that snapshot; otherwise it loops with the value another thread stored.
        /// </summary>
        public event ActionOnHtmlTag OnHtmlTagSelected
        {
            add
            {
                ActionOnHtmlTag prevHandler;
                ActionOnHtmlTag newValue = m_OnHtmlTagSelectedEvent;
                do
                {
                    prevHandler = newValue;
                    ActionOnHtmlTag newHandler = (ActionOnHtmlTag)Delegate.Combine(prevHandler, value);
                    newValue = System.Threading.Interlocked.CompareExchange<ActionOnHtmlTag>(ref m_OnHtmlTagSelectedEvent, newHandler, prevHandler);
                }
                while (newValue != prevHandler);
            }
            remove
            {
                ActionOnHtmlTag prevHandler;
                ActionOnHtmlTag newValue = m_OnHtmlTagSelectedEvent;
                do
                {
                    prevHandler = newValue;
                    ActionOnHtmlTag newHandler = (ActionOnHtmlTag)Delegate.Remove(prevHandler, value);
                    newValue = System.Threading.Interlocked.CompareExchange<ActionOnHtmlTag>(ref m_OnHtmlTagSelectedEvent, newHandler, prevHandler);
                }
                while (newValue != prevHandler);
            }
        }
    }
}
