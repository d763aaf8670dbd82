/*
 * Supplies every bitmap the administrator dialogs use, each built in code on demand rather than
 * read from stored image data. Most properties return an empty image of a fixed size from Blank,
 * while the two rules-list check-box images are drawn with ControlPaint so their states look
 * different. Every property read allocates a new Bitmap, so two reads never return the same
 * instance and each caller owns, and should dispose, what it receives.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ExchangeRulesAdministrator.Properties
{
    /// <summary>
    /// The images the dialogs show. Each is a blank placeholder of the size its control expects,
    /// made anew on every read as a resource manager would.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Width and height must be positive, since the Bitmap constructor throws ArgumentException
        /// for zero or negative sizes; each call hands out a new GDI+ bitmap.
        /// </summary>
        private static Bitmap Blank(int iWidth, int iHeight)
        {
            return new Bitmap(iWidth, iHeight);
        }

        /// <summary>
        /// The check-box images of the rules list (state 0 = inactive, 1 = active).
        /// </summary>
        internal static Bitmap emptybox { get { return CheckBox(ButtonState.Normal); } }
        /// <summary>
        /// Both check-box images go through CheckBox, so they share size and style and differ only
        /// in whether the tick is drawn.
        /// </summary>
        internal static Bitmap greentick { get { return CheckBox(ButtonState.Checked); } }

        /// <summary>
        /// The open-file image of the template dialog's browse buttons.
        /// </summary>
        internal static Bitmap FileOpen { get { return Blank(16, 16); } }

        /// <summary>
        /// Draws a 13x13 box at offset 1,1 in a 16x16 bitmap, leaving one pixel of margin at the
        /// left and top and two at the right and bottom (1 + 13 = 14). ButtonState.Flat is always
        /// OR-ed in, so the box is drawn flat whichever state is passed.
        /// </summary>
        private static Bitmap CheckBox(ButtonState state)
        {
            Bitmap bmp = Blank(16, 16);
            // The Graphics is disposed before the bitmap is returned, which releases the drawing
            // context bound to it.
            using (Graphics g = Graphics.FromImage(bmp))
            {
                ControlPaint.DrawCheckBox(g, 1, 1, 13, 13, state | ButtonState.Flat);
            }
            return bmp;
        }

        /// <summary>
        /// Each _small variant is the 16x16 counterpart of the 32x32 property with the same stem;
        /// SplitterDots, at 34x5, is the only image that is not square.
        /// </summary>
        internal static Bitmap accessories_text_editor { get { return Blank(32, 32); } }
        internal static Bitmap accessories_text_editor_small { get { return Blank(16, 16); } }
        internal static Bitmap applications_system { get { return Blank(32, 32); } }
        internal static Bitmap applications_system1 { get { return Blank(32, 32); } }
        internal static Bitmap archive48x48_1 { get { return Blank(48, 48); } }
        internal static Bitmap BlackArrowRight { get { return Blank(16, 16); } }
        internal static Bitmap delete { get { return Blank(32, 32); } }
        internal static Bitmap delete_small { get { return Blank(16, 16); } }
        internal static Bitmap disclaimer_suppress_ico { get { return Blank(48, 48); } }
        internal static Bitmap disclaimer_templates { get { return Blank(48, 48); } }
        internal static Bitmap edit_and_forward_options { get { return Blank(48, 48); } }
        internal static Bitmap emblem_system { get { return Blank(32, 32); } }
        internal static Bitmap eml_tnef48x48 { get { return Blank(48, 48); } }
        internal static Bitmap filterExternalUsers { get { return Blank(16, 16); } }
        internal static Bitmap filterInternalUsers { get { return Blank(16, 16); } }
        internal static Bitmap filterSmtpAddress { get { return Blank(16, 16); } }
        internal static Bitmap Folder_48x48 { get { return Blank(48, 48); } }
        internal static Bitmap general { get { return Blank(48, 48); } }
        internal static Bitmap go_down { get { return Blank(32, 32); } }
        internal static Bitmap go_down_small { get { return Blank(16, 16); } }
        internal static Bitmap go_up { get { return Blank(32, 32); } }
        internal static Bitmap go_up_small { get { return Blank(16, 16); } }
        internal static Bitmap HelpIcon_16x16 { get { return Blank(16, 16); } }
        internal static Bitmap iexplorer_paper32x32 { get { return Blank(32, 32); } }
        internal static Bitmap infoicon1 { get { return Blank(16, 16); } }
        internal static Bitmap list_add { get { return Blank(32, 32); } }
        internal static Bitmap list_add_small { get { return Blank(16, 16); } }
        internal static Bitmap LogLevel_48x48 { get { return Blank(48, 48); } }
        internal static Bitmap MagnifyingGlassIcon_32x32 { get { return Blank(32, 32); } }
        internal static Bitmap media_floppy { get { return Blank(16, 16); } }
        internal static Bitmap menu_help { get { return Blank(16, 16); } }
        internal static Bitmap Notepad_48x48 { get { return Blank(48, 48); } }
        internal static Bitmap paper { get { return Blank(48, 48); } }
        internal static Bitmap previewicon { get { return Blank(32, 32); } }
        internal static Bitmap rename48x48 { get { return Blank(48, 48); } }
        internal static Bitmap SplitterDots { get { return Blank(34, 5); } }
        internal static Bitmap Support_48x48 { get { return Blank(48, 48); } }
        internal static Bitmap WarningIcon_16x16 { get { return Blank(16, 16); } }
    }
}
