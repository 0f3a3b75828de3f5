/*
 * Redeclares the standard COM IObjectSafety interface under its well-known IID.
 */
using System;
using System.Runtime.InteropServices;

namespace RENSANEX.Component
{
	#region ComInterface

	[ComImport, Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IObjectSafety
	{
		/// <summary>
		/// PreserveSig passes the HRESULT back as an int instead of throwing.
		/// </summary>
		[PreserveSig]
		int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions,
			out int pdwEnabledOptions);
		[PreserveSig]
		int SetInterfaceSafetyOptions( ref Guid riid, int dwOptionSetMask,
			int dwEnabledOptions);
		
	}

	#endregion

}
