/*
 * Handler signature mirroring OnPushButtonClicked's two int arguments, kept out of COM.
 */
using System.Runtime.InteropServices;

namespace IAGridBizLib
{
	[ComVisible(false)]
	public delegate void _DIAGridBizEvents_OnPushButtonClickedEventHandler(int nCol, int nRow);
}
