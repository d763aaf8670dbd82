using System;

namespace SELRANO.Shared.Settings
{
    /// <summary>
    /// One part (top, bottom, left or right) of a disclaimer template: its text, whether it is
    /// shown, and the file it came from (the base for its relative image paths).
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplate
    {
        public string TemplateText { get; set; }
        public bool Visible { get; set; }
        public string TemplateFilePath { get; set; }

        public virtual void CopyFrom(CDisclaimerTemplate other)
        {
            TemplateText = other.TemplateText;
            Visible = other.Visible;
            TemplateFilePath = other.TemplateFilePath;
        }
    }

    /// <summary>
    /// A plain-text part: the editor's markup (rich text) and the text the placeholder parser
    /// reads.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplatePureText : CDisclaimerTemplate
    {
        public string MarkupTemplateText { get; set; }
        public string ParserReadyTemplateText { get; set; }

        public override void CopyFrom(CDisclaimerTemplate other)
        {
            base.CopyFrom(other);
            CDisclaimerTemplatePureText text = other as CDisclaimerTemplatePureText;
            if (text != null)
            {
                MarkupTemplateText = text.MarkupTemplateText;
                ParserReadyTemplateText = text.ParserReadyTemplateText;
            }
        }
    }

    /// <summary>
    /// The top and bottom parts of a disclaimer in one format.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplates<T> where T : CDisclaimerTemplate, new()
    {
        private T m_top = new T();
        private T m_bottom = new T();

        public T Top { get { return m_top; } set { m_top = value; } }
        public T Bottom { get { return m_bottom; } set { m_bottom = value; } }

        public virtual void CopyFrom(CDisclaimerTemplates<T> other)
        {
            m_top.CopyFrom(other.Top);
            m_bottom.CopyFrom(other.Bottom);
        }
    }

    /// <summary>
    /// The HTML parts: top, bottom, left and right.
    /// </summary>
    [Serializable]
    public class CDisclaimerTemplatesHtml : CDisclaimerTemplates<CDisclaimerTemplate>
    {
        private CDisclaimerTemplate m_left = new CDisclaimerTemplate();
        private CDisclaimerTemplate m_right = new CDisclaimerTemplate();

        public CDisclaimerTemplate Left { get { return m_left; } set { m_left = value; } }
        public CDisclaimerTemplate Right { get { return m_right; } set { m_right = value; } }

        public override void CopyFrom(CDisclaimerTemplates<CDisclaimerTemplate> other)
        {
            base.CopyFrom(other);
            CDisclaimerTemplatesHtml html = other as CDisclaimerTemplatesHtml;
            if (html != null)
            {
                m_left.CopyFrom(html.Left);
                m_right.CopyFrom(html.Right);
            }
        }

        public CDisclaimerTemplatesHtml Clone()
        {
            CDisclaimerTemplatesHtml clone = new CDisclaimerTemplatesHtml();
            clone.CopyFrom(this);
            return clone;
        }
    }

    [Serializable]
    public class CDisclaimerTemplatesRtf : CDisclaimerTemplates<CDisclaimerTemplate>
    {
    }

    [Serializable]
    public class CDisclaimerTemplatesPureText : CDisclaimerTemplates<CDisclaimerTemplatePureText>
    {
    }
}
