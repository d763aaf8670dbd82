/*
 * Button that never draws a focus rectangle, because ShowFocusCues always returns false.
 */
using System.Windows.Forms;

namespace JalreRia.PropertiesPanel
{
    public class CPropertiesPanelToggleButton:Button
    {
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }
    }
}
