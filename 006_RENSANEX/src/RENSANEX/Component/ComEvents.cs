using System;
using System.Runtime.InteropServices;

namespace RENSANEX.Component
{
	#region ComInterface

	/// <summary>
	/// Event (source) interface of DBGateway; it raises no events.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("2AA63A2A-7BE5-4134-80D1-6B63BA9ADD70")]
	public interface IDBGatewayEvents
	{
	}

	/// <summary>
	/// Event (source) interface of FileImporter; it raises no events.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("81882DD4-51BB-42C7-A9F3-BA4522757ECC")]
	public interface IFileImporterEvents
	{
	}

	#endregion
}
