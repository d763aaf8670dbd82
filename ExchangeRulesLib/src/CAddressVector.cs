/*
 * Holds address patterns, split from text on semicolons, commas and line breaks, and tests
 * addresses against them. Each pattern is regex-escaped, each * becomes a lazy run of printable
 * non-space ASCII characters, and the whole is anchored and matched without regard to case. The
 * first pattern that matches, or for a vector the first address that matches, ends the search.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ExchangeRulesLib
{
		[Serializable]
		public class CAddressVector : StringVector
		{
			public CAddressVector()
			{ }

			public CAddressVector(string strData)
				: base(strData, new char[] { ';', ',', '\n', '\r' }, true)
			{
			}

			public CAddressVector(IEnumerable<string> addresses)
				: base(addresses)
			{ }

			public bool MatchAddress(StringVector vecAddresses)
			{
				foreach (string strAddress in vecAddresses)
				{
					if (MatchAddress(strAddress)) return true;
				}
				return false;
			}

			public bool MatchAddress(string strAddress)
			{
				foreach (string strAddressPattern in this)
				{
					string strPattern = Regex.Escape(strAddressPattern);
					// Example: the pattern a*b matches "axyzb" but not "ax yb", because the run
					// excludes spaces and control characters.
					strPattern = strPattern.Replace(@"\*", @"[\x21-\x7e]*?");
					// The anchors make the pattern cover the whole address rather than any
					// substring of it.
					strPattern = strPattern.Insert(0, "^");
					strPattern = strPattern.Insert(strPattern.Length, "$");
					Regex rg = new Regex(strPattern, RegexOptions.IgnoreCase);
					Match m = rg.Match(strAddress);
					if (m.Success)
						return true;
				}
				return false;
			}
		}
}
