/*
 * Adds a plain-text disclaimer to a message body. It resolves the body charset, reads the text and
 * lets the content filter veto the disclaimer. It then loads the template with the sender's
 * directory data and either appends the text or inserts it at the position found after the reply
 * text. Proceed returns true only when the new body has been written; every other outcome returns
 * false.
 */
using System;
using System.Text;
using Microsoft.Exchange.Data.Transport.Email;
using ExchangeRulesSupport;

namespace ExchangeRulesAgent
{
  internal class CMessageProcessorPureText : CMessageProcessor
  {
    public CMessageProcessorPureText(CEmailMessageWrapper message, ExchangeRulesLib.CRuleDescDisclaimer rule)
      : base(message, rule)
    {
    }

    public override string DisclaimerTypeDisplayName
    {
      get
      {
        return "pure text";
      }
    }
    public override System.Collections.Generic.IEnumerable<AttachDesc> DisclaimerAttachments
    {
      get
      {
        return null;
      }
    }
    public override bool Proceed()
    {
      GlobalObjects.Instance.LogFile.LogInfo(
        "Adding pure text disclaimer.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);

      Microsoft.Exchange.Data.Transport.Email.Body body = m_message.Message.Body;

      Encoding bodyEncoding;
      string bodyCharSet = body.CharsetName;
      // A missing or unrecognized charset stops processing here, since reading and writing the
      // body both need the same encoding.
      if ((bodyCharSet == null) || !Microsoft.Exchange.Data.Globalization.Charset.TryGetEncoding(
        bodyCharSet, out bodyEncoding))
      {
        GlobalObjects.Instance.LogFile.LogError(
          string.Format("Unsupported/unknown mail body encoding: {0}", bodyCharSet));
        return false;
      }

      string bodyText = MessageBodyRead(body, bodyEncoding);

      // A filter match ends processing with false, though the filter may already have rewritten
      // the subject or body.
      if (ApplyContentFilter(body, bodyEncoding, bodyText))
        return false;

      string strMessageBody = null;

      DisclaimerTextPureText disclaimerText = new DisclaimerTextPureText(
        m_rule.PureTextDisclaimerTemplatePath, ShallAddDemoMarker());

      UserAdData currentUserAdData = GlobalObjects.Instance.ADCache.GetUser(m_message.SenderAddress,
                  GlobalObjects.Instance.LogFile);

      disclaimerText.Load(currentUserAdData);
      if (disclaimerText.Value.Length < 1)
      {
        GlobalObjects.Instance.LogFile.LogInfo(
          "Disclaimer text is empty.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
        return false;
      }

      // With DontAddIfExists, a body that already contains the rendered disclaimer text is left
      // unchanged.
      if (m_rule.DontAddIfExists)
      {
        if (DisclaimerFinderText.Proceed(disclaimerText.Value, bodyText))
        {
          GlobalObjects.Instance.LogFile.LogInfo(
            "Text disclaimer already exists in the message body.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
          return false;
        }
      }

      int iResponseTextPos = -1;
      // Only the reply-aware insert option searches for a position. A negative result, or any
      // other option, appends the disclaimer at the end. For example, a position of 5 in a
      // 20-character body places the disclaimer after the fifth character and shifts the remaining
      // 15 behind it.
      if (m_rule.DisclaimerInsertOptions == ExchangeRulesLib.EnumInsertOption.ResponseDescriptionSupport)
      {
        iResponseTextPos = ReplyTextFinder.ProceedPureText(
          bodyText, GlobalObjects.Instance.LogFile, GlobalObjects.Instance.ServicesContainer);
        if (iResponseTextPos >= 0)
        {
          GlobalObjects.Instance.LogFile.LogInfo(
            "Disclaimer will be inserted directly after response text.",
            EnumAgentLogLevel.Detailed);
        }
      }

      GlobalObjects.Instance.LogFile.LogInfo(String.Format("Disclaimer insert position: {0}/{1}",
        iResponseTextPos, bodyText.Length), EnumAgentLogLevel.Detailed);

      if (iResponseTextPos < 0)
        strMessageBody = bodyText + disclaimerText.Value;
      else
      {
        StringBuilder strBuilder = new StringBuilder(bodyText);
        strBuilder.Insert(iResponseTextPos, disclaimerText.Value);
        strMessageBody = strBuilder.ToString();
      }

      if (bodyText != null)
        MessageBodyWrite(body, bodyEncoding, strMessageBody);

      return true;
    }
  }
}
