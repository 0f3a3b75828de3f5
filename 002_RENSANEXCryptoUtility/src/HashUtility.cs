/*
 * Computes SHA-256 digests as 64-character uppercase hex strings from a stream (read from its
 * current position to the end), a byte array, or a file opened read-only and handed to the stream
 * overload. Any exception is traced and yields an empty string.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;

namespace RENSANEX.Crypto.Utility
{
	public sealed class HashUtility
	{
		public static string SHA256( Stream stream )
		{
			try
			{
				SHA256Managed crypt = new SHA256Managed();
				byte[] hash = crypt.ComputeHash( stream );
				// BitConverter writes the "AB-CD-..." form; removing the dashes leaves plain hex.
				return BitConverter.ToString( hash ).Replace("-", String.Empty);
			}
			catch( Exception e )
			{
				Trace.WriteLine( e.ToString() );
				return string.Empty;
			}
		}

		public static string SHA256( byte[] buffer )
		{
			try
			{
				SHA256Managed crypt = new SHA256Managed();
				byte[] hash = crypt.ComputeHash( buffer );
				return BitConverter.ToString( hash ).Replace("-", String.Empty);
			}
			catch( Exception e )
			{
				Trace.WriteLine( e.ToString() );
				return string.Empty;
			}
		}
				     
		public static string SHA256( string file )
		{
			try
			{
				using ( FileStream fs = File.OpenRead( file ) )
				{
					return SHA256( fs );
				}
			}
			catch( Exception e )
			{
				Trace.WriteLine( e.ToString() );
				return string.Empty;
			}
		}
	}
}
