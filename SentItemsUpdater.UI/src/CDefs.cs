/*
 * Holds fixed names for the update agent account and service, plus two strings chosen by the
 * detected Exchange version.
 */
using System;

using SentItemsUpdaterSupport;

namespace SentItemsUpdater.UI
{
	public class CDefs
	{
		public static string UserName
		{
			get
			{
				return "CalneLia Update Agent";
			}
		}
		public static string ServiceName
		{
			get
			{
				return "CalneLia Sent Items Update";
			}
		}

		public static string STS
		{
			get
			{
				switch (CExchangeVersion.Instance.Version)
				{
					case EnumExchangeVersion.EXCH2010:
						return "1816";
					case EnumExchangeVersion.EXCH2007:
						return "1736";
				}
				// Versions other than 2010 and 2007 give null, so callers must handle a missing
				// value.
				return null;
			}
		}

		public static string ExchangeRulesVersion
		{
			get
			{

				switch (CExchangeVersion.Instance.Version)
				{
					case EnumExchangeVersion.EXCH2010:
						return "2010";
					case EnumExchangeVersion.EXCH2007:
						return "2007";
				}
				return null;
			}
		}

		public CDefs()
		{
		}
	}
}
