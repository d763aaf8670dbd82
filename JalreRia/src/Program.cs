using System;
using System.Windows.Forms;
using C2Common;
using JalreRia.Common.Commands;
using JalreRia.PredefinedRibbon;

namespace JalreRia
{
    /// <summary>
    /// JalreRia.exe -h "html file" -t "text file" [-autosave]: edits the two template files and
    /// writes them back as UTF-16 on save; with -autosave also on exit, which converts them.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string strHtmlFile = null, strTextFile = null;
            bool bAutoSave = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i].ToLowerInvariant())
                {
                    case "-h": if (i + 1 < args.Length) strHtmlFile = args[++i]; break;
                    case "-t": if (i + 1 < args.Length) strTextFile = args[++i]; break;
                    case "-autosave": bAutoSave = true; break;
                }
            }
            if (strHtmlFile == null && strTextFile == null)
            {
                MessageBox.Show("Usage: JalreRia.exe -h <html file> -t <text file> [-autosave]", Properties.Resources.ProductName);
                return 1;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CEditorStartupConfig config = new CEditorStartupConfig(strHtmlFile, strTextFile);
            using (CDlgMainWindow wnd = CreateWindow(config))
            {
                Application.Run(wnd);
            }
            if (bAutoSave)
            {
                config.Store();
            }
            return 0;
        }

        /// <summary>
        /// The editor window on the configuration; each save writes the files.
        /// </summary>
        public static CDlgMainWindow CreateWindow(CEditorStartupConfig config)
        {
            CDlgMainWindow wnd = new CDlgMainWindow(new CRibbonExtTemplateEditor(), config);
            global::Common.CCommandDispatchers.Instance.Editor.OnCommandReceived += delegate(object sender, ICmd cmd)
            {
                if (cmd is CCmdSave) config.Store();
            };
            return wnd;
        }
    }
}
