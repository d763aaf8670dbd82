/*
 * Declares a web control designer that adds nothing beyond the base ControlDesigner.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using JalreRia.HTML;
using C2Common;

namespace JalreRia
{
	public class CControlPanelEditorsDesigner : System.Web.UI.Design.ControlDesigner
	{
		public CControlPanelEditorsDesigner()
		{
		}
	}
}
