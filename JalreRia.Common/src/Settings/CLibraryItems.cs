/*
 * Keeps a library of named signature sets, each holding HTML, RTF and plain-text template
 * collections, and saves or loads it as one XML file through XmlSerializer. Load and Store build
 * the per-product path and hand off to the static LoadFrom and the instance StoreTo, so the same
 * file is read and written. Names are unique regardless of case: Add drops any item whose name
 * matches the new one before appending, and HasItem uses the same comparison through Find.
 * Enumerating the library yields the items in their stored order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SELRANO.Shared.Settings;

namespace JalreRia.Settings
{
    /// <summary>
    /// A named set of signatures in every format, kept in the library.
    /// </summary>
    [Serializable]
    public class CLibraryItem
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it gives a new item empty template
        /// sets, so its three template properties start non-null.
        /// </summary>
        public CLibraryItem()
        {
            HtmlTemplates = new CDisclaimerTemplatesHtml();
            RtfTemplates = new CDisclaimerTemplatesRtf();
            TextTemplates = new CDisclaimerTemplatesPureText();
        }

        public CLibraryItem(string strDisplayName) : this()
        {
            DisplayName = strDisplayName;
        }

        public string DisplayName { get; set; }
        public CDisclaimerTemplatesHtml HtmlTemplates { get; set; }
        public CDisclaimerTemplatesRtf RtfTemplates { get; set; }
        public CDisclaimerTemplatesPureText TextTemplates { get; set; }
    }

    /// <summary>
    /// The library: its items, stored as an XML file in the product's folder under the common
    /// application data folder.
    /// </summary>
    [Serializable]
    [XmlRoot("Library")]
    public class CLibraryItems : IEnumerable<CLibraryItem>
    {
        /// <summary>
        /// The Items setter and Load replace this list wholesale, and every other member reads this
        /// field, so they always see the current list.
        /// </summary>
        private List<CLibraryItem> m_items = new List<CLibraryItem>();

        /// <summary>
        /// Each item is written as a repeated Item element directly under the Library root, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("Item")]
        public List<CLibraryItem> Items
        {
            get { return m_items; }
            set { m_items = value; }
        }

        /// <summary>
        /// The library file: &lt;common application data&gt;\&lt;product&gt;\Library\Library.xml.
        /// </summary>
        public string GetConfFilePath(string strProductName)
        {
            // Path.Combine is nested to join three parts, so a product name P gives <common
            // application data>\P\Library\Library.xml.
            string strDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), strProductName), "Library");
            return Path.Combine(strDir, "Library.xml");
        }

        /// <summary>
        /// Reads the product's library; a missing or empty file is an empty library.
        /// </summary>
        public void Load(string strProductName)
        {
            // Only the list is taken from the loaded object; when the file is missing, the current
            // items are replaced by an empty list rather than kept.
            m_items = LoadFrom(GetConfFilePath(strProductName)).m_items;
        }

        public void Store(string strProductName)
        {
            StoreTo(GetConfFilePath(strProductName));
        }

        public static CLibraryItems LoadFrom(string strFilePath)
        {
            FileInfo file = new FileInfo(strFilePath);
            // A zero-length file is treated like a missing one, because deserializing an empty
            // stream fails for want of a root element.
            if (!file.Exists || file.Length == 0)
            {
                return new CLibraryItems();
            }
            using (FileStream stream = file.OpenRead())
            {
                // Malformed XML makes Deserialize throw, and the exception reaches the caller.
                return (CLibraryItems)new XmlSerializer(typeof(CLibraryItems)).Deserialize(stream);
            }
        }

        public void StoreTo(string strFilePath)
        {
            // This creates the Library folder, and the product folder above it, when they are
            // missing, and does nothing when they exist.
            Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));
            // File.Create truncates an existing file, so the whole library is rewritten on every
            // store.
            using (FileStream stream = File.Create(strFilePath))
            {
                new XmlSerializer(typeof(CLibraryItems)).Serialize(stream, this);
            }
        }

        public bool HasItem(string strDisplayName)
        {
            return Find(strDisplayName) != null;
        }

        /// <summary>
        /// An item replaces the one of the same name (case ignored).
        /// </summary>
        public void Add(CLibraryItem item)
        {
            // The match ignores case, so adding "SIG" replaces "Sig"; the new item goes to the
            // end, so a replaced item moves to the last position.
            CLibraryItem old = Find(item.DisplayName);
            if (old != null)
            {
                m_items.Remove(old);
            }
            m_items.Add(item);
        }

        public void Remove(CLibraryItem item)
        {
            // List.Remove uses default equality, and CLibraryItem defines no Equals, so only this
            // same instance is removed; another item with the same name stays.
            m_items.Remove(item);
        }

        public List<string> GetItemsNameList()
        {
            // Returns one name per item, in list order.
            return m_items.ConvertAll(item => item.DisplayName);
        }

        private CLibraryItem Find(string strDisplayName)
        {
            // Passing true to string.Compare ignores case, and the first matching item is
            // returned; Add relies on this to find the item it replaces.
            return m_items.Find(item => string.Compare(item.DisplayName, strDisplayName, true) == 0);
        }

        public IEnumerator<CLibraryItem> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}
