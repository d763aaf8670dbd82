/*
 * Checks a message's subject and body for the phrases of a content-filter collection and
 * optionally removes them. Proceed walks the filters in order. Each phrase is escaped so it
 * matches literally, runs of spaces then match any whitespace, and the search ignores case. A
 * match sets PhrasesFound; a removal also rewrites the held subject or body and sets the matching
 * Modified flag. Callers read Subject, Body and the flags after Proceed. The flags only ever turn
 * on, and each filter sees the text left by earlier removals.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using ExchangeRulesLib;

namespace ExchangeRulesAgent
{
  internal class ContentFilterProcessor
  {
    public ContentFilterProcessor(
      ExchangeRulesLib.ContentFilterCollection filters, string strSubject, string strBody)
    {
      m_strSubject = strSubject;
      m_strBody = strBody;
      m_filters = filters;
    }

    public void Proceed()
    {
      // A disabled collection leaves every flag false and both texts as given.
      if (!m_filters.Enabled)
        return;

      foreach (ExchangeRulesLib.ContentFilter  filter in m_filters)
      {
        //Fix filter phrases. Escape special characters
        StringBuilder strBuilder = new StringBuilder();
        // Each character listed below gets a backslash prefix so the phrase has no regex meaning.
        // Spaces are left alone for the later whitespace rewrite. For example, "1.5 (net)" becomes
        // 1\.5 \(net\).
        string strPhrase = filter.Phrase;
        for (int iChIndex = 0; iChIndex < strPhrase.Length; iChIndex++)
        {
          char ch = strPhrase[iChIndex];
          switch (ch)
          {
            case '.':
              {
                strBuilder.Append("\\.");
                break;
              }
            case '^':
              {
                strBuilder.Append("\\^");
                break;
              }
            case '$':
              {
                strBuilder.Append("\\$");
                break;
              }
            case '*':
              {
                strBuilder.Append("\\*");
                break;
              }
            case '+':
              {
                strBuilder.Append("\\+");
                break;
              }
            case '?':
              {
                strBuilder.Append("\\?");
                break;
              }
            case '{':
              {
                strBuilder.Append("\\{");
                break;
              }
            case '}':
              {
                strBuilder.Append("\\}");
                break;
              }
            case '[':
              {
                strBuilder.Append("\\[");
                break;
              }
            case ']':
              {
                strBuilder.Append("\\]");
                break;
              }
            case '(':
              {
                strBuilder.Append("\\(");
                break;
              }
            case ')':
              {
                strBuilder.Append("\\)");
                break;
              }
            case '|':
              {
                strBuilder.Append("\\|");
                break;
              }
            case '\\':
              {
                strBuilder.Append("\\\\");
                break;
              }
            default:
              {
                strBuilder.Append(ch);
                break;
              }
          }
        }
        strPhrase = strBuilder.ToString();

        // BodyAndSubject enters both this block and the subject block below, so one filter can
        // affect both texts.
        if (filter.SearchType == ContentFilterSearchType.Body ||
          filter.SearchType == ContentFilterSearchType.BodyAndSubject)
        {
          if (filter.RemovePhrase)
          {
            if (SearchAndRemovePhrase(ref m_strBody, strPhrase))
            {
              m_bPhrasesFound = true;
              m_bBodyModified = true;
              // The logged phrase is the escaped form built above.
              GlobalObjects.Instance.LogFile.LogInfo(
                String.Format("The message body contains phrases '{0}' Disclaimer will be disabled. The phrase will be removed from body.", strPhrase),
                ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            }
          }
          else
          {
            if (SearchPhrase(m_strBody, strPhrase))
            {
              m_bPhrasesFound = true;
              GlobalObjects.Instance.LogFile.LogInfo(
                String.Format("The message body contains phrases '{0}' Disclaimer will be disabled.", strPhrase),
                ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            }
          }
        }
        if (filter.SearchType == ContentFilterSearchType.Subject ||
          filter.SearchType == ContentFilterSearchType.BodyAndSubject)
        {
          if (filter.RemovePhrase)
          {
            if (SearchAndRemovePhrase(ref m_strSubject, strPhrase))
            {
              m_bPhrasesFound = true;
              m_bSubjectModified = true;
              GlobalObjects.Instance.LogFile.LogInfo(
                String.Format("The message subject contains phrases '{0}' Disclaimer will be disabled. The phrase will be removed from subject.", strPhrase),
                ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            }
          }
          else
          {
            if (SearchPhrase(m_strSubject, strPhrase))
            {
              m_bPhrasesFound = true;
              GlobalObjects.Instance.LogFile.LogInfo(
                String.Format("The message subject contains phrases '{0}' Disclaimer will be disabled.", strPhrase),
                ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            }
          }
        }
      }
    }

    /// <summary>
    /// Spaces are rewritten after escaping, so they are the only characters turned into a pattern.
    /// For example, "do  not sign" becomes do\s+not\s+sign, which also matches across a line break.
    /// A new Regex is built on each call.
    /// </summary>
    private bool SearchPhrase(string strText, string strPhrase)
    {
      //Replace any spaces with any spaces regexp
      Regex regSpaceFixer = new Regex(@" +");
      strPhrase = regSpaceFixer.Replace(strPhrase, @"\s+");

      //Now search for phrase in the text
      Regex r = new Regex(strPhrase, RegexOptions.IgnoreCase);
      Match m = r.Match(strText);

      if ((m != null) && m.Success)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Replaces every case-insensitive match with nothing and reports a match only if the text got
    /// shorter, updating the ref string only in that case. For example, the phrase "do not sign"
    /// turns "Please DO NOT" + line break + "SIGN it" into "Please  it" and returns true.
    /// </summary>
    private bool SearchAndRemovePhrase(ref string strText, string strPhrase)
    {
      //Replace any spaces with any spaces regexp
      Regex regSpaceFixer = new Regex(@" +");
      strPhrase = regSpaceFixer.Replace(strPhrase, @"\s+");

      //Now search for phrase in the text
      Regex r = new Regex(strPhrase, RegexOptions.IgnoreCase);
      string strFixText = r.Replace(strText, String.Empty);
      int iOriginalLen = strText.Length;
      int iFixedLen = strFixText.Length;
      if (iFixedLen < iOriginalLen)
      {
        strText = strFixText;
        return true;
      }

      return false;
    }

    public bool PhrasesFound
    {
      get
      {
        return m_bPhrasesFound;
      }
    }
    public bool SubjectModified
    {
      get
      {
        return m_bSubjectModified;
      }
    }
    public bool BodyModified
    {
      get
      {
        return m_bBodyModified;
      }
    }
    public string Subject
    {
      get
      {
        return m_strSubject;
      }
    }
    public string Body
    {
      get
      {
        return m_strBody;
      }
    }

    private string m_strSubject;
    private string m_strBody;
    private bool m_bPhrasesFound;
    private bool m_bSubjectModified;
    private bool m_bBodyModified;
    private ExchangeRulesLib.ContentFilterCollection m_filters;
  }
}
