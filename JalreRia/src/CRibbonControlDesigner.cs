/*
 * Declares an empty designer class that inherits all of its behaviour from ControlDesigner.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JalreRia
{
	public class CRibbonControlDesigner:ControlDesigner
	{
	}
}
