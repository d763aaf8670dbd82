/*
 * Reads a disclaimer file whose format is chosen by its extension, asks the user before accepting
 * text that looks like Word-generated markup, and for HTML passes the text through
 * CImportRelativePathRemover set to the file's folder. Result is filled only by Proceed;
 * DisclaimerType stays PlainText until then.
 */
using System.IO;
using System.Windows.Forms;
using JalreRia.Common;
using JalreRia;
using System;
using JalreRia.Properties;

namespace JalreRia.ImportExport
{
    public class CDisclaimerImporter
    {
        public string Result
        {
            get;
            private set;
        }

        public DisclaimerFormat DisclaimerType
        {
            get;
            private set;
        }

        private string m_filePath = string.Empty;

        public CDisclaimerImporter(string filePath)
        {
            m_filePath = filePath;
            DisclaimerType = DisclaimerFormat.PlainText;
        }

        /// <summary>
        /// Returns false for a missing file or when the user answers No; an unknown extension
        /// throws instead. Result is already filled when the user answers No.
        /// </summary>
        public bool Proceed()
        {
            if (!File.Exists(m_filePath))
            {
                return false;
            }

            // Lowercasing lets names such as .HTM or .Txt match the cases below.
            string ext = System.IO.Path.GetExtension(m_filePath).ToLower();
            switch (ext)
            {
                case ".html":
                case ".htm":
                    {
                        DisclaimerType = DisclaimerFormat.HTML;
                        break;
                    }
                case ".rtf":
                    {
                        DisclaimerType = DisclaimerFormat.RTF;
                        break;
                    }
                case ".txt":
                    {
                        DisclaimerType = DisclaimerFormat.PlainText;
                        break;
                    }
                default:
                    throw new Exception("Wrong file extension.");
            }

            using (TextReader tr = new StreamReader(m_filePath))
            {
                Result = tr.ReadToEnd();
            }

            // The "<o:" tag prefix or the Word generator meta line triggers a Yes/No prompt; Yes
            // keeps the text as read.
            if (Result.Contains("<o:") || Result.Contains("Generator content=\"Microsoft Word"))
            {
                DialogResult dialogResult = MessageBox.Show(Resources.IDS_IMPORT_RICH_TEXT, Resources.ProductName,
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dialogResult == DialogResult.No)
                {
                    return false;
                }
            }

            if (DisclaimerType == DisclaimerFormat.HTML)
            {
                CImportRelativePathRemover pathRemover = new CImportRelativePathRemover();
                // The remover is given the imported file's directory before it processes the text.
                pathRemover.TargetDirPath = Path.GetDirectoryName(m_filePath) ;
                Result = pathRemover.Proceed(Result);
            }
            
            return true;
        }

    }
}
