using System;
using System.Collections.Generic;

namespace ExchangeRulesLib
{
		/// <summary>
		/// Type of content filter usege
		/// </summary>
		[Serializable]
		public enum ContentFilterSearchType
		{
			/// <summary>
			/// Search in the message's subject
			/// </summary>
			searchInSubject,
			/// <summary>
			/// Search in the message's body
			/// </summary>
			searchInBody,
			/// <summary>
			/// Search in subject and body
			/// </summary>
			searchInSubjectAndBody,
			// The names the administrator and the agent use for the same three values.
			MessageSubject = searchInSubject, Subject = searchInSubject,
			MessageText = searchInBody, Body = searchInBody,
			MessageSubjectAndBody = searchInSubjectAndBody, BodyAndSubject = searchInSubjectAndBody
		} 

		/// <summary>
		/// Consists of a pair of a phrase and type (search in subject, body or both)
		/// </summary>
		[Serializable]
		public class ContentFilter
		{
			public string Phrase { get; set; }
			public ContentFilterSearchType SearchType { get; set; }
			public bool RemovePhrase { get; set; }

			public ContentFilter(string strPhrase, ContentFilterSearchType searchType, bool bRemovePhrase)
			{
				this.Phrase = strPhrase;
				this.SearchType = searchType;
				this.RemovePhrase = bRemovePhrase;
			}

			/// <summary>
			/// The phrase is copied into a new string.
			/// </summary>
			public ContentFilter Clone()
			{
				return new ContentFilter(string.Copy(Phrase), SearchType, RemovePhrase);
			}
		}

		public class ContentFilterComparer : IComparer<ContentFilter>
		{
			#region IComparer<ContentFilter> Members

			/// <summary>
			/// Orders by phrase using culture-sensitive string comparison, then by search type in
			/// enum order, then by the remove flag with false before true. Returns 0 only when all
			/// three fields are equal.
			/// </summary>
			public int Compare(ContentFilter x, ContentFilter y)
			{
				if (x.Phrase != y.Phrase)
					return x.Phrase.CompareTo(y.Phrase);
				if (x.SearchType != y.SearchType)
					return x.SearchType.CompareTo(y.SearchType);
				if (x.RemovePhrase != y.RemovePhrase)
					return x.RemovePhrase.CompareTo(y.RemovePhrase);
				return 0;
			}
			#endregion
		}

		/// <summary>
		/// List of ContentFilters
		/// </summary>
		[Serializable]
		public class ContentFilterCollection : List<ContentFilter>
		{
			public bool Enabled { get; set; }

			/// <summary>
			/// Deep copy that also carries over the Enabled flag.
			/// </summary>
			public ContentFilterCollection Clone()
			{
				ContentFilterCollection colRetVal = new ContentFilterCollection();
				foreach (ContentFilter filter in this)
				{
					colRetVal.Add(filter.Clone());
				}
				colRetVal.Enabled = this.Enabled;
				return colRetVal;
			}
		}
}
