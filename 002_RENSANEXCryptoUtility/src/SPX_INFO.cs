using System;
using System.Runtime.InteropServices;

namespace RENSANEX.Crypto.Utility
{
	/// <summary>
	/// SPX_GetLibInfo's out parameter: the library's name and version.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
	public struct SPX_LIB_INFO
	{
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 64 )]
		public string Name;
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )]
		public string Version;
	}

	/// <summary>
	/// SPX_GetKeyInfo's out parameter: the context's key id, algorithm id (SPX_ALGO_*) and key length.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
	public struct SPX_KEY_INFO
	{
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 64 )]
		public string KeyID;
		public int AlgoID;
		public int KeyLen;
	}
}
