using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SentItemsUpdater.UI
{
    /// <summary>
    /// A panel whose background runs from PageStartColor at the top to PageEndColor at the
    /// bottom (to BackColor when PageEndColor is empty).
    /// </summary>
    public class GradientPanel : Panel
    {
        public Color PageStartColor { get; set; }
        public Color PageEndColor { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (PageStartColor.IsEmpty || ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            Color end = PageEndColor.IsEmpty ? BackColor : PageEndColor;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, PageStartColor, end, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
