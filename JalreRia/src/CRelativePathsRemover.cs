/*
 * Rewrites the path in the src attribute of each img tag in an HTML string so that it sits under a
 * target directory. A subclass supplies TargetDirPath and can limit which paths are rewritten by
 * overriding RequiredPartOfImagePath. Proceed runs the regex replace, which calls MatchEvaluator
 * for every tag; MatchEvaluator splices the combined path back into that tag's text.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace JalreRia
{
    public abstract class CRelativePathsRemover
    {
        Regex m_regex;
        string m_strHtml;	
		#region Properties
		public abstract string TargetDirPath {get; set;}  // path to image directory
        #endregion
        #region Constructors
        public CRelativePathsRemover()
        {
            // The ImagePath group is an optionally quoted run of spaces, word characters, colons,
            // backslashes, dots and percent signs, so it ends at the first character outside that
            // set.
            string strPattern = "(<\\s*img[^<>]*?src=(?<ImagePath>\\\"?[ \\w\\d:\\\\\\.%]+\\\"?)[^<>]*?>)";
            m_regex = new Regex(strPattern, RegexOptions.IgnoreCase);
        }

        #endregion
        #region Operations
        public string Proceed(string strHtml)
        {
            if (string.IsNullOrEmpty(strHtml))
            {
                return strHtml;
            }
            m_strHtml = strHtml;

            string result = m_regex.Replace(m_strHtml, new MatchEvaluator(MatchEvaluator));
            m_strHtml = result;

            return m_strHtml;
        }
        #endregion
        #region Callback
        string MatchEvaluator(Match match)
        {
            GroupCollection groups = match.Groups;

            Group group = groups["ImagePath"];
            if (group != null && group.Success)
            {
                // The predicate gets a lowercased copy, while the original casing is what gets
                // spliced in.
                string strFileName = group.Value.Trim(new char[] { '"', '\'' });
                string strFileNameLower = strFileName.ToLower();
                if (strFileName.Length > 0 && RequiredPartOfImagePath(strFileNameLower))
                {
                    string strHtmlTag = match.Value;
                    string strFullImagePath = Path.Combine(TargetDirPath, strFileName);
                    // Offset of the path inside the tag: for match.Index 0, group.Index 9 and
                    // group.Value "a.png" in quotes, IndexOf gives 1, so nStart is 10.
                    int nStart = group.Index - match.Index + group.Value.IndexOf(strFileName);
                    strHtmlTag = strHtmlTag.Substring(0, nStart) + strFullImagePath + strHtmlTag.Substring(nStart + strFileName.Length);
                    return strHtmlTag;
                }
            }
            return match.Value;
        }
        public virtual bool RequiredPartOfImagePath(string path)
        {
            return true;
        }
        #endregion
    }
}
