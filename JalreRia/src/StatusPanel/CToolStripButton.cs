/*
 * Draws a tool strip button through a ribbon renderer, tracking its own hover and press state
 * instead of using the base button visuals. Mouse events move a private state machine from Normal
 * to Hot to Pressed and back to Normal. Each of those events invalidates the button, so OnPaint
 * redraws with the matching background and text color. When the renderer is not a
 * RibbonProfessionalRenderer, painting falls back to the base class.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Net.Mail;

using FluentUI;

namespace JalreRia.StatusPanel
{
    public class CToolStripButton : ToolStripButton
    {
        private enum State
        {
            Normal,
            Hot,
            Pressed,
        }
        private State m_state = State.Normal;
        private RibbonRenderer m_renderer;
        public CToolStripButton(RibbonRenderer renderer)
        {
            m_renderer = renderer;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            var renderer = m_renderer as RibbonProfessionalRenderer;
            if (renderer == null)
            {
                base.OnPaint(e);
                return;
            }
            // Hot and Pressed keep ColorTable.Text; only Normal switches the label to TabText.
            var foreground = renderer.ColorTable.Text;
            switch (m_state)
            {
                case State.Normal:
                    foreground = renderer.ColorTable.TabText;
                    break;
                case State.Hot:
                    // The background goes down before the text, so the label is painted on top of
                    // it, filling the clip rectangle with all corners.
                    renderer.DrawButtonSelected(e.Graphics, e.ClipRectangle, RibbonProfessionalRenderer.Corners.All);
                    break;
                case State.Pressed:
                    renderer.DrawButtonPressed(e.Graphics, e.ClipRectangle, RibbonProfessionalRenderer.Corners.All);
                    break;
                default:
                    break;
            }
            using (var brush = new SolidBrush(foreground))
            {
                using (var sf = new StringFormat())
                {
                    // Centers the label both horizontally and vertically within the clip
                    // rectangle.
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    e.Graphics.DrawString(Text, Font, brush, e.ClipRectangle, sf);
                }
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Only Normal becomes Hot; entering while already Pressed keeps Pressed.
            switch (m_state)
            {
                case State.Normal:
                    m_state = State.Hot;
                    break;
                default:
                    break;
            }
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving while Pressed keeps Pressed, so the pressed look lasts until mouse up.
            switch (m_state)
            {
                case State.Hot:
                    m_state = State.Normal;
                    break;
                default:
                    break;
            }
            Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press registers only from Hot; a press without a prior enter leaves the state
            // unchanged.
            switch (m_state)
            {
                case State.Hot:
                    m_state = State.Pressed;
                    break;
                default:
                    break;
            }
            Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Release returns to Normal, not Hot, even with the pointer still over the button,
            // until the next enter.
            switch (m_state)
            {
                case State.Pressed:
                    m_state = State.Normal;
                    break;
                default:
                    break;
            }
            Invalidate();
        }
    }
}
