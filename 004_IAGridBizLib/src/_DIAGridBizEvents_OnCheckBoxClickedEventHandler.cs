/*
 * Handler signature mirroring OnCheckBoxClicked's three int arguments, kept out of COM.
 */
using System.Runtime.InteropServices;

namespace IAGridBizLib
{
	[ComVisible(false)]
	public delegate void _DIAGridBizEvents_OnCheckBoxClickedEventHandler(int nCol, int nRow, int nValue);
}
