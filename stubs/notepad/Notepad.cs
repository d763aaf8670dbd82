// Stands in for Windows' notepad.exe as the administrator calls it: "notepad.exe FILE" shows the
// text file in a window (read-only; this stand-in does not edit).
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

static class Notepad
{
    [STAThread]
    static void Main(string[] args)
    {
        Form wnd = new Form();
        wnd.Size = new Size(700, 500);
        TextBox text = new TextBox();
        text.Dock = DockStyle.Fill;
        text.Multiline = true;
        text.ReadOnly = true;
        text.BackColor = SystemColors.Window;
        text.ScrollBars = ScrollBars.Both;
        text.WordWrap = false;
        text.Font = new Font(FontFamily.GenericMonospace, 9F);
        wnd.Controls.Add(text);
        wnd.Text = "Notepad";
        if (args.Length > 0)
        {
            wnd.Text = Path.GetFileName(args[0]) + " - Notepad";
            text.Text = File.ReadAllText(args[0]);
        }
        Application.Run(wnd);
    }
}
