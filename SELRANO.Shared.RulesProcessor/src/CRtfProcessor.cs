using System;
using System.Text;
using System.Windows.Forms;

namespace SELRANO.Shared.RulesProcessor.RTF
{
    public enum EnumInsertPosition
    {
        Before,
        After
    }

    /// <summary>
    /// Puts RTF fragments before or after an RTF document's text.
    /// </summary>
    public class CRtfProcessor : IDisposable
    {
        private readonly RichTextBox m_box = new RichTextBox();

        public void PutRTF(string strRtf)
        {
            m_box.Rtf = strRtf;
        }

        /// <summary>
        /// The fragment goes in as its own paragraph.
        /// </summary>
        public void InsertRTF(EnumInsertPosition position, string strRtf)
        {
            using (RichTextBox fragment = new RichTextBox())
            {
                fragment.Rtf = strRtf;
                if (position == EnumInsertPosition.Before)
                {
                    fragment.AppendText("\n");
                    m_box.Select(0, 0);
                }
                else
                {
                    fragment.Select(0, 0);
                    fragment.SelectedText = "\n";
                    m_box.Select(m_box.TextLength, 0);
                }
                fragment.SelectAll();
                m_box.SelectedRtf = fragment.SelectedRtf;
            }
        }

        public string GetRTF()
        {
            return m_box.Rtf;
        }

        public static string Escape(string strText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in strText)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public void Dispose()
        {
            m_box.Dispose();
        }
    }
}
