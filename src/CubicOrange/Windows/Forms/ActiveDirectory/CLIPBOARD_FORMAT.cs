/*
 * Holds the name of a clipboard format as a string constant.
 */
using System.Windows.Forms;

namespace CubicOrange.Windows.Forms.ActiveDirectory
{
	internal class CLIPBOARD_FORMAT
	{
		public const string CFSTR_DSOP_DS_SELECTION_LIST = "CFSTR_DSOP_DS_SELECTION_LIST";
		public CLIPBOARD_FORMAT()
		{ }
	}
	
}
