/*
 * Loads an XML registry-settings file from the folder of the executing assembly and works out
 * which application's registry keys to edit and where they are stored. The constructor reads the
 * file once, then takes from it the default application name, the registry path template and the
 * distinct application names. Later property reads query the same loaded document. The current
 * ApplicationName drives both the RegistryPath substitution and the key list from
 * AllProductRegistryList, so setting it changes what both return.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SELRANO.Shared.Common;

namespace SELRANO.Shared.AdvancedSettingsEditor
{
    /// <summary>
    /// Key Generator attributes are parsed into this type by member name, ignoring case; a missing
    /// or empty attribute gives None.
    /// </summary>
    public enum EnumGenerator
    {
        None = 0,
        ExchangeServerEnumerator
    }

    public class CXmlDocRegistryManager
    {
        /// <summary>
        /// The path template has this token replaced with the application name, and a configured
        /// name that still contains it counts as no name.
        /// </summary>
        const string m_strApplicationNamePlaceholder = "[APPLICATION-NAME]";
        const string m_strDefaultRegistryPathTemplate = @"Software\CalneLia\" + m_strApplicationNamePlaceholder;

        string m_strApplicationName;
        string m_strRegistryPathTemplate;

        List<string> m_listOfApplicationNames;

        XmlDocument m_xmlDocRegistrySettings = new XmlDocument();

        public CXmlDocRegistryManager()
        {
            // The settings file is found relative to the assembly's folder, not the process
            // working directory.
            var strCurrentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var strSettingsFilePath = System.IO.Path.Combine(strCurrentDirectory, CProgramConfig.RegistrySettingsFilePath);

            // XmlDocument.Load throws if the file is missing or is not well-formed XML, so
            // construction fails.
            m_xmlDocRegistrySettings.Load(strSettingsFilePath);

            m_strApplicationName = GetApplicationName();
            m_strRegistryPathTemplate = GetGemplatePath();
            m_listOfApplicationNames = GetListOfApplicationNames();
        }

        public string ApplicationName
        {
            get { return m_strApplicationName; }
            set { m_strApplicationName = value; }
        }

        public bool ApplicationNameIsSelected
        {
            get { return !string.IsNullOrEmpty(m_strApplicationName); }
        }

        public string RegistryPath
        {
            // With the default template and ApplicationName "Foo" this gives
            // "Software\CalneLia\Foo"; with a null name, string.Replace removes the placeholder.
            get { return m_strRegistryPathTemplate.Replace(m_strApplicationNamePlaceholder, ApplicationName); }
        }

        public List<string> ListOfApplicationNames
        {
            get { return m_listOfApplicationNames; }
        }

        public List<CRegistryKeyItem> AllProductRegistryList
        {
            get
            {
                var list = new List<CRegistryKeyItem>();

                if (!string.IsNullOrEmpty(m_strApplicationName))
                {
                    // Matches Keys under every Applications-Group that lists this name, so keys
                    // from several groups are combined in document order.
                    var strRegistryValuesXPathQuery = string.Format("/Registry/Applications-Group[Application/@Name = {0}]/Keys/Key", ToXPathLiteral(m_strApplicationName));
                    var nodeRegistryList = m_xmlDocRegistrySettings.SelectNodes(strRegistryValuesXPathQuery);

                    foreach (XmlNode nodeValue in nodeRegistryList)
                    {
                        var attrGenerator = nodeValue.Attributes["Generator"];
                        var strGenerator = (attrGenerator == null) ? null : attrGenerator.Value;

                        EnumGenerator eGenerator = EnumGenerator.None;
                        if (!string.IsNullOrEmpty(strGenerator))
                        {
                            bool ignoreCase = true;
                            // A value that names no member makes Enum.Parse throw.
                            eGenerator = (EnumGenerator)Enum.Parse(typeof(EnumGenerator), strGenerator, ignoreCase);
                        }

                        // Each Key needs Type, Name and Value attributes, because they are read
                        // without null checks.
                        var eValueKind = CRegistryManager.ParseRegistryValueKind(nodeValue.Attributes["Type"].Value);

                        var value = new CRegistryKeyItem(nodeValue.Attributes["Name"].Value, nodeValue.Attributes["Value"].Value, eValueKind, eGenerator);

                        list.Add(value);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Builds an XPath string literal: "a'b" becomes "a'b" in double quotes, and a'b"c becomes
        /// concat('a', "'", 'b"c'), since XPath literals have no escape characters.
        /// </summary>
        static string ToXPathLiteral(string strValue)
        {
            if (!strValue.Contains("'"))
            {
                return "'" + strValue + "'";
            }

            if (!strValue.Contains("\""))
            {
                return "\"" + strValue + "\"";
            }

            return "concat('" + strValue.Replace("'", "', \"'\", '") + "')";
        }

        string GetApplicationName()
        {
            // Only the first top-level Application's Name counts; a missing, empty or placeholder
            // name returns null, so ApplicationNameIsSelected is false.
            var nodeApplicationNameAttribute = m_xmlDocRegistrySettings.SelectSingleNode("/Registry/Application/@Name");

            if (nodeApplicationNameAttribute == null
                || string.IsNullOrEmpty(nodeApplicationNameAttribute.Value)
                || nodeApplicationNameAttribute.Value.Contains(m_strApplicationNamePlaceholder))
            {
                return null;
            }

            return nodeApplicationNameAttribute.Value;
        }

        string GetGemplatePath()
        {
            var nodeRegistryPathTemplateAttribute = m_xmlDocRegistrySettings.SelectSingleNode("/Registry/Application/@Registry-Path");

            if (nodeRegistryPathTemplateAttribute == null
                || string.IsNullOrEmpty(nodeRegistryPathTemplateAttribute.Value))
            {
                return m_strDefaultRegistryPathTemplate;
            }

            return nodeRegistryPathTemplateAttribute.Value;
        }

        List<string> GetListOfApplicationNames()
        {
            var list = new List<string>();

            var nodesAppNameList = m_xmlDocRegistrySettings.SelectNodes("/Registry/Applications-Group/Application/@Name");

            foreach (XmlNode nodeAppName in nodesAppNameList)
            {
                // Skips empty names and duplicates, keeping each name's first position.
                if (!string.IsNullOrEmpty(nodeAppName.Value) && !list.Contains(nodeAppName.Value))
                {
                    list.Add(nodeAppName.Value);
                }
            }

            return list;
        }
    }
}
