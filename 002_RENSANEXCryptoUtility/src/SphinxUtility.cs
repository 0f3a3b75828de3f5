using System;
using System.Reflection;
using System.Text;

namespace RENSANEX.Crypto.Utility
{
	/// <summary>
	/// Managed side of SXDB: encrypts and decrypts with the spxdb library's default cipher context.
	/// Every method returns 0 on success or SXDB's negative ERR_ code, with its name in LastErrorMessage.
	/// </summary>
	public class SphinxUtility
	{
		public string LastErrorMessage { get; private set; } = string.Empty;

		/// <summary>
		/// UTF-8 text in, Base64 cipher text out.
		/// </summary>
		public int EncryptToBase64( string szPlain, out string szCipher )
		{
			byte[] output;
			int ret = Transform( true, Encoding.UTF8.GetBytes( szPlain ), true, out output );
			szCipher = ret < 0 ? string.Empty : Encoding.ASCII.GetString( output );
			return ret;
		}

		public int DecryptToBase64( string szCipher, out string szPlain )
		{
			byte[] output;
			int ret = Transform( false, Encoding.ASCII.GetBytes( szCipher.Trim() ), true, out output );
			szPlain = ret < 0 ? string.Empty : Encoding.UTF8.GetString( output );
			return ret;
		}

		public int EncryptToBinary( byte[] input, out byte[] output )
		{
			return Transform( true, input, false, out output );
		}

		public int DecryptToBinary( byte[] input, out byte[] output )
		{
			return Transform( false, input, false, out output );
		}

		private int Transform( bool bEncrypt, byte[] input, bool bBase64, out byte[] output )
		{
			output = null;
			LastErrorMessage = string.Empty;
			IntPtr ctx = IntPtr.Zero;
			int ret;
			try
			{
				ret = SXDB.SPX_Initialize( IntPtr.Zero );
				if( ret == SXDB.ERR_OK )
					ret = SXDB.SPX_GetDefaultCipherCTX( ref ctx );
				if( ret == SXDB.ERR_OK )
				{
					byte[] buffer = new byte[input.Length * 2 + 64];
					int nLength = buffer.Length;
					ret = bEncrypt ? SXDB.SPX_EncryptData( ctx, input, input.Length, buffer, ref nLength, bBase64 )
					               : SXDB.SPX_DecryptData( ctx, input, input.Length, buffer, ref nLength, bBase64 );
					if( ret == SXDB.ERR_OK )
					{
						output = new byte[nLength];
						Array.Copy( buffer, output, nLength );
					}
				}
				if( ctx != IntPtr.Zero ) SXDB.SPX_CipherCTXFree( ctx );
				SXDB.SPX_Finalize( IntPtr.Zero );
			}
			catch( Exception ex )
			{
				LastErrorMessage = ex.Message;
				return SXDB.ERR_LIB_FAIL;
			}
			if( ret != SXDB.ERR_OK ) LastErrorMessage = ErrorName( ret );
			return ret;
		}

		/// <summary>
		/// The name of SXDB's ERR_ field that holds the code, with the code: "ERR_DECRYPT_FAIL(-204)".
		/// </summary>
		private static string ErrorName( int nCode )
		{
			foreach( FieldInfo fi in typeof( SXDB ).GetFields( BindingFlags.Public | BindingFlags.Static ) )
			{
				if( fi.Name.StartsWith( "ERR_" ) && fi.FieldType == typeof( int ) && (int)fi.GetValue( null ) == nCode )
					return string.Format( "{0}({1})", fi.Name, nCode );
			}
			return string.Format( "spxdb error({0})", nCode );
		}
	}
}
