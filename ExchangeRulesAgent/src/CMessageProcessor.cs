/*
 * Base for the per-format disclaimer processors. It holds the wrapped message and the rule being
 * applied. It gives subclasses shared helpers to read and write a body in a chosen encoding and to
 * run the rule's content filter. Subclasses implement Proceed and describe their disclaimer type
 * and attachments.
 */
using System.IO;
using System.Text;
using Microsoft.Exchange.Data.Transport.Email;

namespace ExchangeRulesAgent
{
  internal abstract class CMessageProcessor
  {
    protected ExchangeRulesLib.CRuleDescDisclaimer m_rule;
    protected CEmailMessageWrapper m_message;

    public CMessageProcessor(CEmailMessageWrapper message, ExchangeRulesLib.CRuleDescDisclaimer rule)
    {
      m_message = message;
      m_rule = rule;
    }

    public abstract bool Proceed();
    public abstract string DisclaimerTypeDisplayName
    {
      get;
    }
    public abstract System.Collections.Generic.IEnumerable<ExchangeRulesSupport.AttachDesc> DisclaimerAttachments
    {
      get;
    }

    /// <summary>
    /// Delegates to the CConfig service's Placeholder4 with the sender address and the shared log
    /// file, and returns its result unchanged.
    /// </summary>
    protected bool ShallAddDemoMarker()
    {
      ExchangeRulesSupport.Services.CConfig cfg = GlobalObjects.Instance.ServicesContainer.GetService<ExchangeRulesSupport.Services.CConfig>();
      bool bResult = cfg.Placeholder4(0, m_message.SenderAddress, GlobalObjects.Instance.LogFile);
      return bResult;
    }
    /// <summary>
    /// Returns true when the rule's filter is enabled and any phrase matched. In that case a
    /// modified subject is set on the message and a modified body is written back first. The
    /// pure-text caller treats true as a reason to add no disclaimer.
    /// </summary>
    protected bool ApplyContentFilter(
      Microsoft.Exchange.Data.Transport.Email.Body body, Encoding bodyEncoding, string strBodyText)
    {
      if (m_rule.ContentFilter.Enabled)
      {
        ContentFilterProcessor contentFilterProcessor = new ContentFilterProcessor(
            m_rule.ContentFilter, m_message.Message.Subject, strBodyText);
        contentFilterProcessor.Proceed();
        if (contentFilterProcessor.PhrasesFound)
        {
          if (contentFilterProcessor.SubjectModified)
            m_message.Message.Subject = contentFilterProcessor.Subject;

          if (contentFilterProcessor.BodyModified)
            MessageBodyWrite(body, bodyEncoding, contentFilterProcessor.Body);

          return true;
        }
      }

      return false;
    }

    protected string MessageBodyRead(
      Microsoft.Exchange.Data.Transport.Email.Body body, Encoding encoding)
    {
      string strBody = "";

      using (Stream bodyStream = body.GetContentReadStream())
      {
        using (StreamReader bodyStreamReader = new StreamReader(
          bodyStream, encoding))
        {
          strBody = bodyStreamReader.ReadToEnd();
        }
      }

      return strBody;
    }

    /// <summary>
    /// Writes through GetContentWriteStream, replacing the body content with the encoded text.
    /// Encoding.GetBytes emits no byte-order mark, and the using block closes the stream after the
    /// write.
    /// </summary>
    protected void MessageBodyWrite(
      Microsoft.Exchange.Data.Transport.Email.Body body, Encoding encoding, string strNewBody)
    {
      using (Stream bodyStream = body.GetContentWriteStream())
      {
        byte[] newBodyBuffer = encoding.GetBytes(strNewBody);
        bodyStream.Write(newBodyBuffer, 0, newBodyBuffer.Length);
      }
    }
  }
}
