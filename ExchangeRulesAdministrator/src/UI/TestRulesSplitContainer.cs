/*
 * Split container that draws an image on its splitter bar, repaints fully on resize, and moves
 * focus to the first panel after a click or splitter drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ExchangeRulesAdministrator.Properties;

namespace ExchangeRulesAdministrator.UI
{
	public class TestRulesSplitContainer : SplitContainer
	{
		public TestRulesSplitContainer()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle splitterRect = SplitterRectangle;
			// Midpoint of the splitter; the image's top-left corner is placed at y and 17 pixels
			// left of x. For example, Y=100, Height=4 gives y=102.
			int y = splitterRect.Y + (splitterRect.Height / 2);
			int x = splitterRect.X + (splitterRect.Width / 2);
			e.Graphics.DrawImage(Resources.SplitterDots,
					new Point(x - (34/2), y));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Resizing moves the splitter's midpoint, so the whole control is repainted to redraw
			// the image at its new position.
			Invalidate();
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// TestRulesSplitContainer
			// 
			this.SuspendLayout();
			this.Click += new System.EventHandler(this.TestRulesSplitContainer_Click);
			this.SplitterMoved +=
				new System.Windows.Forms.SplitterEventHandler(
					this.TestRulesSplitContainer_SplitterMoved);
			this.ResumeLayout(false);

		}
		#endregion

		private void TestRulesSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
		{
			if (Panel1 != null)
			{
				Panel1.Focus();
			}
		}

		private void TestRulesSplitContainer_Click(object sender, EventArgs e)
		{
			if (Panel1 != null)
			{
				Panel1.Focus();
			}
		}
	}
}
