/*
 * Renders an HTML string into a bitmap through a hosted WebBrowser control, and can trim white
 * margins from such a bitmap. GetBitmap loads the markup, waits until the control reports the
 * document complete, sizes a bitmap from the body's rectangles, draws the control into it and cuts
 * a 2-pixel strip from the top and left. TrimBitmap runs three white-pixel scans in sequence, each
 * bounded by the previous result, and copies the found region through CopyBitmap.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace JalreRia
{
    public class CConvertHtmlToImage
    {
        [ComImport]
        [GuidAttribute("3050F669-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        private interface IHTMLElementRender2
        {
            void DrawToDC(IntPtr hdc);
            void SetDocumentPrinter(string bstrPrinterName, IntPtr hdc);
        }

        private WebBrowser webBrowser;

        /// <summary>
        /// The control lives only for this call; the returned bitmap is a separate object, so it
        /// stays usable after the control is disposed.
        /// </summary>
        public Bitmap GetBitmap(string html, int width, int height)
        {
            using (webBrowser = new WebBrowser())
            {
                webBrowser.Width = width;
                webBrowser.Height = height;

                return GetBitmap(html, webBrowser);
            }
        }

        public Bitmap GetBitmap(string html)
        {
            using (webBrowser = new WebBrowser())
            {
                return GetBitmap(html, webBrowser);
            }
        }

        public Bitmap GetBitmap(string html, WebBrowser webBrowser)
        {
            // Blocks, pumping the message loop, until the control has finished loading the markup.
            LoadHtmlToWebBrowserAndMakeSureWebBrowserIsReady(html, webBrowser);

            int borderWidth = 2;
            int borderHeight = 2;

            
            // The bitmap covers the body's client area plus its offset, e.g. an 800x600 body at
            // offset (10,10) gives an 810x610 bitmap.
            int w = webBrowser.Document.Body.ClientRectangle.Width 
                + webBrowser.Document.Body.OffsetRectangle.Left;
            int h = webBrowser.Document.Body.ClientRectangle.Height 
                + webBrowser.Document.Body.OffsetRectangle.Top;

            Bitmap bitmap = new Bitmap(w, h);
            Rectangle r = new Rectangle(0, 0, w, h);

            webBrowser.DrawToBitmap(bitmap, r);
            Graphics g = Graphics.FromImage(bitmap);
            try
            {
                IntPtr hdc = g.GetHdc();
                g.ReleaseHdc(hdc);
                g.Dispose();

                // Drops a 2-pixel strip on the top and left: with 810x610 the source part is
                // (2,2,808,608), which ends exactly at the bitmap edge.
                w -= borderWidth;
                h -= borderHeight;
                Rectangle part = new Rectangle(borderWidth, borderHeight, w, h);
                Bitmap imgTarget = new Bitmap(w, h);

                using (Graphics gTarget = Graphics.FromImage(imgTarget))
                {
                    gTarget.SmoothingMode = SmoothingMode.HighQuality;
                    gTarget.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    gTarget.DrawImage(bitmap,
                            new Rectangle(0, 0, w, h),
                            part,
                            GraphicsUnit.Pixel);
                }

                // The full-size render is released once cropped; the caller owns imgTarget.
                bitmap.Dispose();
                return imgTarget;
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
            }
        }

        private void LoadHtmlToWebBrowserAndMakeSureWebBrowserIsReady(string html, WebBrowser webBrowser)
        {
            bool isLoadCorrectly = false;
            int count = 0;

            // Reloads until the control's text is as long as the input, at most four loads (count
            // 0 to 3).
            do
            {
                webBrowser.DocumentText = html;

                while (webBrowser.ReadyState != WebBrowserReadyState.Complete)
                {
                    // Lets the control process the messages that advance its ReadyState on this
                    // thread.
                    Application.DoEvents();
                }

                // html == null is tested before html.Length, so null input ends after one load
                // without being dereferenced.
                isLoadCorrectly = (count >= 3)                /*If it's try more than 3 times, break */
                                || (html == null)             /*If we want to make empty image, break */
                                || (html.Length == webBrowser.DocumentText.Length);

                count++;

            } while (!isLoadCorrectly);
        }

        /// <summary>
        /// Takes ownership of bmp: it is disposed on success but left undisposed when null is
        /// returned. Example: right edge 300, bottom 200, left 25 gives left 15, width 300+10-15 =
        /// 295, height 235. An all-white 100-pixel-wide bitmap yields right edge -1 and left 100,
        /// so width becomes -1+10-90 = -81 and null is returned.
        /// </summary>
        public Bitmap TrimBitmap(Bitmap bmp)
        {
            // Each scan bounds the next: the right edge limits the bottom-row scan, and the bottom
            // row limits the left-edge scan.
            int width = GetMinimumWidth(bmp, bmp.Height - 1);
            int height = GetMinimumHeight(bmp, width);

            int left = GetStartingLeft(bmp, height);
            left -= 10;
            if (left < 0)
            {
                left = 0;
            }
            width += 10 - left;
            height += 35;

            if (left < 0 ||
                width <= 0 ||
                height <= 0)
            {
                return null;
            }

            Bitmap imgTarget = CopyBitmap(bmp, new Rectangle(left, 0, width, height));
            bmp.Dispose();
            return imgTarget;
        }


        /// <summary>
        /// Scans columns from the right over rows 0 to maxY-1 and returns the first column holding
        /// a non-white pixel, or -1 if none does.
        /// </summary>
        private int GetMinimumWidth(Bitmap bmp, int maxY)
        {
            int width = bmp.Width - 1;
            bool isOver = false;

            while (!isOver && width >= 0)
            {
                int height = 0;
                while (!isOver && height < maxY)
                {
                    Color pixel = bmp.GetPixel(width, height);
                    if (pixel.R == m_white.R && pixel.G == m_white.G && pixel.B == m_white.B)
                    {
                        height++;
                    }
                    else
                    {
                        isOver = true;
                    }
                }

                if (!isOver)
                {
                    width--;
                }
            }
            return width;
        }

        /// <summary>
        /// Scans rows from the bottom over columns 0 to maxX inclusive; with maxX of -1 no pixel is
        /// read and -1 is returned.
        /// </summary>
        private int GetMinimumHeight(Bitmap bmp, int maxX)
        {
            int height = bmp.Height - 1;
            bool isOver = false;

            while (!isOver && height >= 0)
            {
                int width = 0;
                while (!isOver && width <= maxX)
                {
                    Color pixel = bmp.GetPixel(width, height);
                    if (pixel.R == m_white.R && pixel.G == m_white.G && pixel.B == m_white.B)
                    {
                        width++;
                    }
                    else
                    {
                        isOver = true;
                    }
                }

                if (!isOver)
                {
                    height--;
                }
            }
            return height;
        }

        /// <summary>
        /// Scans columns from the left over rows 0 to maxY-1; returns bmp.Width when no non-white
        /// pixel is found.
        /// </summary>
        private int GetStartingLeft(Bitmap bmp, int maxY)
        {
            int width = 0;
            bool isOver = false;

            while (!isOver && width < bmp.Width)
            {
                int height = 0;
                while (!isOver && height < maxY)
                {
                    Color pixel = bmp.GetPixel(width, height);
                    if (pixel.R == m_white.R && pixel.G == m_white.G && pixel.B == m_white.B)
                    {
                        height++;
                    }
                    else
                    {
                        isOver = true;
                    }
                }

                if (!isOver)
                {
                    width++;
                }
            }
            return width;
        }

        public static Bitmap CopyBitmap(System.Drawing.Bitmap source, System.Drawing.Rectangle part)
        {
            // create bitmap with size of the selection    
            var result = new System.Drawing.Bitmap(part.Width, part.Height);
            // fill bitmap with pixels from source bitmap
            using (var graph = System.Drawing.Graphics.FromImage(result))
            {
                // copy the part of image
                graph.DrawImage(source, 0, 0, part, System.Drawing.GraphicsUnit.Pixel);
                graph.Dispose();
                return result;
            }
        }

        /// <summary>
        /// Pixel tests compare only R, G and B, so alpha is ignored.
        /// </summary>
        private Color m_white = Color.White;
        
    }
}
