/*
 * Creates, releases and drives COM objects without compile-time types. Objects come from a ProgID
 * or a CLSID string. The Late methods then read, set or call members by name through Visual Basic
 * late binding; their single-value and no-value overloads wrap the arguments into the array form.
 * Creation and release trace their failures and carry on, while the late-bound calls let
 * exceptions reach the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;


namespace RENSANEX.Common.Utility
{
	public class ObjectHelper
	{
		/// <summary>
		/// An unknown ProgID makes CreateObject throw. That failure, like any other, is only traced,
		/// and null is returned.
		/// </summary>
		public static object CreateComObject(string szProgId)
		{
			object ret = null;
			try
			{
    ret = Microsoft.VisualBasic.Interaction.CreateObject(szProgId);
			} 
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}

			return ret;
		}

		public static object CreateComObjectFromCLSID(string szClsid)
		{
			object ret = null;
			try 
			{
				// A CLSID that is not valid GUID text throws here. That error, and an unregistered
				// class (throwOnError is true), both end in a trace and a null result.
				Guid clsId = new Guid(szClsid);
				ret = Activator.CreateInstance(Type.GetTypeFromCLSID(clsId, true));
			}
			catch (Exception e) 
			{
				Trace.WriteLine(e.ToString());
			}
			return ret;
		}

		public static void ReleaseComObject(object objInstance)
		{
			try 
			{
				// Decrements the reference count of the runtime callable wrapper. Passing an
				// object that is not a COM object throws ArgumentException, which is only traced.
				Marshal.ReleaseComObject(objInstance);
			}
			catch (Exception e) 
			{
				Trace.WriteLine(e.ToString());
			}
		}

		public static object LateGet(object objInstance, string szMemberName)
		{
			return LateGet(objInstance, szMemberName, new object[]{});
		}
		public static object LateGet(object objInstance, string szMemberName, object objValue)
		{
			return LateGet(objInstance, szMemberName, new object[]{objValue});
		}
		/// <summary>
		/// Matches szMemberName at run time, then reads the property or calls the member and
		/// returns its value. An unknown member throws to the caller.
		/// </summary>
		public static object LateGet(object objInstance, string szMemberName, object[] objValues)
		{
			return LateBinding.LateGet(objInstance, null, szMemberName, objValues, null, null);
		}

		public static void LateSet(object objInstance, string szMemberName, object objValue)
		{
			LateSet(objInstance, szMemberName, new object[]{objValue});
		}
		public static void LateSet(object objInstance, string szMemberName, object[] objValues)
		{
			LateBinding.LateSet(objInstance, null, szMemberName, objValues, null);
		}

		public static void LateCall(object objInstance, string szMemberName)
		{
			LateCall(objInstance, szMemberName, new object[]{});
		}
		
		public static void LateCall(object objInstance, string szMemberName, object objValue)
		{
			LateCall(objInstance, szMemberName, new object[]{objValue});
		}

		public static void LateCall(object objInstance, string szMemberName, object[] objValues)
		{
			// Same binding as LateGet, but any result of the member is discarded.
			LateBinding.LateCall(objInstance, null, szMemberName, objValues, null, null);
		}

		public static object LateCallWithResult(object objInstance, string szMemberName)
		{
			return LateCallWithResult(objInstance, szMemberName, new object[]{});
		}

		public static object LateCallWithResult(object objInstance, string szMemberName, object objValue)
		{
			return LateCallWithResult(objInstance, szMemberName, new object[]{objValue});
		}

		public static object LateCallWithResult(object objInstance, string szMemberName, object[] objValues)
		{
			// Identical to LateGet: it returns whatever the named method or property yields.
			return LateGet(objInstance, szMemberName, objValues);
		}
	}
}
