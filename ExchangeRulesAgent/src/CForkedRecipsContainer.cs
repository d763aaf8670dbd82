/*
 * Builds the recipient list handed to the routing Fork call from UserAddress values. Each address
 * is mapped through the message wrapper, and any that yields no envelope recipient is skipped. The
 * list can render itself as an address string for logging.
 */
using System.Collections.Generic;
using System.Text;

using Microsoft.Exchange.Data.Transport.Routing;

namespace ExchangeRulesAgent
{
  class CForkedRecipsContainer : List<Microsoft.Exchange.Data.Transport.EnvelopeRecipient>
  {
    public CForkedRecipsContainer(
      IEnumerable<ExchangeRulesSupport.UserAddress> userAddresses, ExchangeRulesAgent.CEmailMessageWrapper mailMessageWrapper)
    {
      foreach (ExchangeRulesSupport.UserAddress userAddress in userAddresses)
      {
        Microsoft.Exchange.Data.Transport.EnvelopeRecipient resultAddress =
          mailMessageWrapper.EnvelopeAddressFromUserAddress(userAddress);

        if (resultAddress != null)
          this.Add(resultAddress);
      }
    }

    /// <summary>
    /// Produces a semicolon-terminated list such as "a@x;b@y;". Because it is declared new, only
    /// calls through a CForkedRecipsContainer-typed reference reach it.
    /// </summary>
    public new string ToString()
    {
      StringBuilder strBuilder = new StringBuilder();
      foreach (Microsoft.Exchange.Data.Transport.EnvelopeRecipient address in this)
      {
        string strAdrd = address.Address.ToString();
        if (strAdrd != null)
        {
          strBuilder.Append(strAdrd);
          strBuilder.Append(";");
        }
      }

      return strBuilder.ToString();
    }
  }
}
