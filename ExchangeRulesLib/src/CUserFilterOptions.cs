/*
 * Search options passed through each filter check: sender lookups default to shallow and recipient
 * lookups to deep.
 */
using Microsoft.Win32;

namespace ExchangeRulesLib
{
		public class CUserFilterOptions
		{
			public CUserFilterOptions()
			{
				this.DeepSenderAdSearch = false;
                this.DeepRecipientAdSearch = true;
			}

			public bool DeepSenderAdSearch { get; set; }

            public bool DeepRecipientAdSearch { get; set; }
		}
}
