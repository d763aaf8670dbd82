/*
 * Saves a form's location, size and window state as a six-field pipe-separated string and restores
 * them later. The saved values are applied only if the screen working areas still match those
 * recorded. One constructor captures a live Form, and the other parses a saved string through
 * FromString. ToString writes the fields back with the current layout from EnumScreens.
 * ApplyToForm compares that stored layout with the present one before changing the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ExchangeRulesAdministrator
{
    public class WindowPlacement
    {                                                      
        /// <summary>
        /// When true, ApplyToForm leaves the form alone.
        /// </summary>
        private bool m_bUseDefault = false;
        private int m_nXPos;
        private int m_nYPos;
        private int m_nHeight;
        private int m_nWidth;
        private FormWindowState m_state;
        /// <summary>
        /// Screen layout read from a saved string; stays empty for an instance built from a Form.
        /// </summary>
        private string m_strScreensConfiguration = "";
        //----------------------------------------------
        public WindowPlacement(string strWindowPlacement)
        {
            this.FromString(strWindowPlacement);
        }
        //----------------------------------------------
        public WindowPlacement(Form wndSource)
        {
            m_nXPos = wndSource.Location.X;
            m_nYPos = wndSource.Location.Y;
            m_nWidth = wndSource.Size.Width;
            m_nHeight = wndSource.Size.Height;
            // A Minimized state can be captured here, but FromString accepts only Maximized and
            // Normal when reading it back.
            m_state = wndSource.WindowState;
        }
        //----------------------------------------------
        public void ApplyToForm(Form wndTarget)
        {
            // Saved coordinates are not applied to a different monitor layout.
            if (this.m_strScreensConfiguration != this.EnumScreens() || this.m_bUseDefault)
                return;

            wndTarget.WindowState = m_state;
            if (m_state == FormWindowState.Normal)
            {
                wndTarget.StartPosition = FormStartPosition.Manual;
                wndTarget.Location = new Point(m_nXPos, m_nYPos);
                wndTarget.Size = new Size(m_nWidth, m_nHeight);
            }
            else if (m_state == FormWindowState.Maximized)
            {
               // Saved bounds are not used for a maximized window.
               wndTarget.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
        }
        //----------------------------------------------
        public void FromString(string strSettings)
        {
            try
            {
                // Set first so that empty or wrongly sized input returns with the default in
                // force.
                this.m_bUseDefault = true;

                if (string.IsNullOrEmpty(strSettings))
                    return;

                string[] arrParams = strSettings.Split(new char[] { '|' });
                // Example: "10|20|600|800|Normal|{X=0,Y=0,Width=1920,Height=1040}" gives X 10, Y
                // 20, height 600, width 800.
                if (arrParams.Length != 6)
                    return;

                this.m_bUseDefault = false;
           
                m_nXPos = int.Parse(arrParams[0]);
                m_nYPos = int.Parse(arrParams[1]);
                m_nHeight = int.Parse(arrParams[2]);
                m_nWidth = int.Parse(arrParams[3]);


                if (arrParams[4] == "Maximized")
                    this.m_state = FormWindowState.Maximized;
                else if (arrParams[4] == "Normal")
                    this.m_state = FormWindowState.Normal;
                else
                    m_bUseDefault = true;

                // Rectangle text contains no '|', so the whole layout fits in the last field.
                m_strScreensConfiguration = arrParams[5];

            }
            catch (System.Exception)
            {
            }
        }
        //----------------------------------------------
        new public string ToString()
        {
            string strParams = "";

            strParams += m_nXPos.ToString() + "|";
            strParams += m_nYPos.ToString() + "|";
            strParams += m_nHeight.ToString() + "|";
            strParams += m_nWidth.ToString() + "|";
            strParams += m_state.ToString() + "|";
            // The current layout is written, so the string matches the screens present when it was
            // produced.
            strParams += EnumScreens();
            
            return strParams;
        }

        protected string EnumScreens()
        {
            string strscreens = "";
            // Working areas are joined without separators, so any change in screen count, order or
            // size gives a different string.
            foreach (Screen screen in Screen.AllScreens)
            {
                strscreens += screen.WorkingArea.ToString();               
            }

            return strscreens;
        }
        //----------------------------------------------
    }
}
