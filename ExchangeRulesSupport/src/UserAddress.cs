/*
 * Describes one message address, sender or recipient, and classifies it from transport directory
 * properties passed in a dictionary. For a sender, the full constructor reads the distinguished
 * name and the external e-mail address; for a recipient, it reads the Exchange GUID. A non-empty
 * distinguished name or GUID marks the user as internal; otherwise the location stays unknown.
 * When a log file at detailed level is given, the values read are logged as well. The short
 * constructor only records the address and its type.
 */
namespace ExchangeRulesSupport
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public class UserAddress
    {
        /// <summary>
        /// Several names map to the same two numbers so that code using different spellings shares
        /// one value; the switch case for typeSender therefore also matches Smtp, eAdSearch and the
        /// other sender aliases.
        /// </summary>
        public enum EnumAddressType
        {
            typeRecipient = 1,
            typeSender = 0,
            // The names other parts use for the same two values.
            Recipient = typeRecipient, recipient = typeRecipient, EX = typeRecipient,
            Sender = typeSender, sender = typeSender, SMTP = typeSender, Smtp = typeSender, eAdSearch = typeSender
        }
        /// <summary>
        /// Zero is locationUnknown, so a location that was never set reads as unknown.
        /// </summary>
        public enum EnumUserLocation
        {
            locationExternal = 2,
            locationInternal = 1,
            locationUnknown = 0,
            externalUser = locationExternal,
            internalUser = locationInternal
        }

        protected string m_strSmtpAddress;
        protected string m_strDistinguishedName;

        protected EnumAddressType m_addressType;
        protected EnumUserLocation m_location;

        protected bool m_bIsExternalEmailAddress;

        public UserAddress(
            string strSmtpAddress, 
            EnumAddressType addressType,
            IDictionary<string, object> exchangeProps,
            IAgentLogFile logFile)
        {
            string strExchangeGuid = null;
            string strExternalEmailAddress = null;
            string strRecipientType = null;
            m_strSmtpAddress = strSmtpAddress;
            m_strDistinguishedName = "";

            m_addressType = addressType;
            m_location = EnumUserLocation.locationUnknown;
            m_bIsExternalEmailAddress = false;

            // With no properties the object keeps the defaults set above: empty distinguished
            // name, unknown location, and not an external address.
            if (exchangeProps == null)
            {
                return; // there is nothing to do
            }

            switch (addressType)
            {
                case EnumAddressType.typeSender:
                    {
                        // GetExchangeProp returns an empty string, never null, for a missing or
                        // null entry, so the Length test below needs no null check. A sender with
                        // no directory entry stays unknown.
                        m_strDistinguishedName = this.GetExchangeProp(
                            "Microsoft.Exchange.Transport.DirectoryData.Sender.DistinguishedName",
                            exchangeProps);

                        if (m_strDistinguishedName.Length > 0)
                        {
                            m_location = EnumUserLocation.locationInternal;
                        }
                        
                        strExternalEmailAddress = this.GetExchangeProp(
                            "Microsoft.Exchange.Transport.DirectoryData.ExternalEmailAddress",
                            exchangeProps);

                        if (
                            (null != strExternalEmailAddress) &&
                            (strExternalEmailAddress.Length > 0)
                        )
                        {
                            m_bIsExternalEmailAddress = true;
                        }

                        // Logging happens only at detailed level; a null logFile skips it.
                        if (
                            (null != logFile) &&
                            (logFile.LogLevel == EnumAgentLogLevel.levelDetailed)
                        )
                        {
                            logFile.LogInfo(
                                string.Format(
                                    "Sender extended info: {0}",
                                    m_strDistinguishedName),
                                EnumAgentLogLevel.levelDetailed);
                        }
                    }

                    break;

                case EnumAddressType.typeRecipient:
                    {
                        // A recipient counts as internal when it has an Exchange GUID. The
                        // distinguished name is not read for recipients, so DistinguishedName
                        // stays empty.
                        strExchangeGuid = this.GetExchangeProp(
                            "Microsoft.Exchange.Transport.DirectoryData.ExchangeGuid", 
                            exchangeProps);

                        if (strExchangeGuid.Length > 0)
                        {
                            m_location = EnumUserLocation.locationInternal;
                        }

                        if (
                            (null != logFile)&&
                            (logFile.LogLevel == EnumAgentLogLevel.levelDetailed)
                        )
                        {
                            // The recipient type is read only for this log line and is not stored.
                            strRecipientType = this.GetExchangeProp(
                                "Microsoft.Exchange.Transport.DirectoryData.RecipientType", 
                                exchangeProps);

                            logFile.LogInfo(
                                string.Format(
                                    "Recipient extended info: '{0}', '{1}'", 
                                    strExchangeGuid, 
                                    strRecipientType), 
                                EnumAgentLogLevel.levelDetailed);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Used without directory data: the location stays unknown and IsExternalEmailAddress keeps
        /// the field default, false.
        /// </summary>
        public UserAddress(
            string strSmtpAddress, 
            EnumAddressType addressType)
        {
            m_strSmtpAddress = strSmtpAddress;
            m_strDistinguishedName = "";

            m_addressType = addressType;
            m_location = EnumUserLocation.locationUnknown;
        }

        public string SmtpAddress
        {
            get
            {
                return m_strSmtpAddress;
            }
        }

        public string DistinguishedName
        {
            get
            {
                return m_strDistinguishedName;
            }
        }

        public EnumAddressType AddressType
        {
            get
            {
                return m_addressType;
            }
        }

        public EnumUserLocation UserLocation
        {
            get
            {
                return m_location;
            }
        }

        public bool IsExternalEmailAddress
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsExternalEmailAddress;
            }
        }

        /// <summary>
        /// Returns the entry's ToString text. A missing key, a null value or a null ToString result
        /// all come back as an empty string. exchangeProps must not be null; the constructor
        /// returns before any call when it is.
        /// </summary>
        protected string GetExchangeProp(string strPropName, IDictionary<string, object> exchangeProps)
        {
            string strValue = null;
            object value = null;
            strValue = null;
            value = null;
            if ((exchangeProps.TryGetValue(strPropName, out value) && (value != null)))
            {
                strValue = value.ToString();
            }

            if (null == strValue)
            {
                strValue = "";
            }

            return strValue;
        }
    }
}
