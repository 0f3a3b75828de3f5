using System;
using System.Runtime.InteropServices;

namespace IAGridBizLib
{
	/// <summary>
	/// Coclass interface of the grid control: the dispatch interface plus its event interface.
	/// </summary>
	[ComImport]
	[Guid("1A47E0C8-313B-473E-901E-B287602B0172")]
	[CoClass(typeof(IAGridBizClass))]
	public interface IAGridBiz : _DIAGridBiz, _DIAGridBizEvents_Event
	{
	}

	/// <summary>
	/// Event interface of _DIAGridBizEvents; _DIAGridBizEvents_EventProvider connects its handlers.
	/// </summary>
	[ComEventInterface(typeof(_DIAGridBizEvents), typeof(_DIAGridBizEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DIAGridBizEvents_Event
	{
	}
}
