/*
 * List of Exchange envelope recipients. It is filled either from recipient wrappers or by matching
 * a message's recipients against a set of prototype addresses, and it can be rendered as a
 * semicolon-joined address string.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Exchange.Data.Transport;
using Common;

namespace Agent.Shared
{
    public class CForkedRecipsContainer : List< EnvelopeRecipient >
    {
        public CForkedRecipsContainer()
        {
        }

        /// <summary>
        /// foreach casts each element to CEmailPersonRecipient, so any other IEmailPerson type
        /// throws InvalidCastException. Null elements are skipped.
        /// </summary>
        public CForkedRecipsContainer( IEnumerable< IEmailPerson > recipients )
        {
            foreach( CEmailPersonRecipient recip in recipients )
            {
                if ( recip == null )
                {
                    continue;
                }

                EnvelopeRecipient nRecip = recip.WrappedObject;

                Add( nRecip );
            }
        }

        public void LoadFromMessageMatchigRecipients(
					        IEnumerable< IEmailPerson > recipsPrototypes,
					        EnvelopeRecipientCollection recipsInMessage )
        {
            CStringSet strs = 
		        new CStringSet(new CAddressComparer() );

            foreach( IEmailPerson prototypeRecipEmailPerson in recipsPrototypes )
            {
                if (!strs.HasItem( prototypeRecipEmailPerson.Address.SmtpAddress ))
                {
                    strs.Add(prototypeRecipEmailPerson.Address.SmtpAddress);
                }
            }

            foreach ( EnvelopeRecipient recipInMessage in recipsInMessage )
            {
                string smtpAddress = recipInMessage.Address.ToString();
                if (strs.HasItem(smtpAddress))
                {
                    Add(recipInMessage);
                }
            }
        }

        /// <summary>
        /// Each address is followed by a semicolon, so two recipients give "a@x;b@y;" and an empty
        /// list gives an empty string.
        /// </summary>
        public string ToString()
        {
            StringBuilder strRecipients = new StringBuilder();
            foreach( EnvelopeRecipient recip in this )
            {
                string strAddress = recip.Address.ToString();
                if (strAddress == null)
                {
                    continue;
                }

                strRecipients.Append(strAddress);
                strRecipients.Append(";");
            }

            return strRecipients.ToString();
        }



        private class CAddressComparer : IComparer<string>
        {
            #region IComparer<string> Members

            public int Compare(string x, string y)
            {
                return string.Compare(x, y, true);
            }

            #endregion
        }
    }
}
