/*
 * EncryptString and DecryptString only turn text into bytes and back, and both go through Process.
 * Process builds a fresh cipher on each call, so an instance keeps nothing but the key and IV
 * between calls. SetKey must run before either method.
 */
using System;
using System.Security.Cryptography;
using System.Text;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace RENSANEX.Crypto.Customize
{
	/// <summary>
	/// SEED (CBC, PKCS7) encryption of UTF-8 strings. SetKey derives the 128-bit key and the IV from
	/// the key text's SHA-256; the cipher text is hex when UseHexaEncoding is set, else Base64.
	/// </summary>
	public class SeedX
	{
		private byte[] _key;
		private byte[] _iv;

		public bool UseHexaEncoding { get; set; }

		public void SetKey( string szKey )
		{
			// SHA-256 yields 32 bytes: bytes 0-15 become the 128-bit SEED key and bytes 16-31 the
			// 16-byte IV.
			byte[] hash;
			using( SHA256 sha = SHA256.Create() )
				hash = sha.ComputeHash( Encoding.UTF8.GetBytes( szKey ) );
			_key = new byte[16];
			_iv = new byte[16];
			Array.Copy( hash, 0, _key, 0, 16 );
			Array.Copy( hash, 16, _iv, 0, 16 );
		}

		public string EncryptString( string szPlain )
		{
			byte[] output = Process( true, Encoding.UTF8.GetBytes( szPlain ) );
			// BitConverter gives "0A-FF"; removing the dashes leaves two upper-case hex digits per
			// byte, the form DecryptString reads back.
			if( UseHexaEncoding ) return BitConverter.ToString( output ).Replace( "-", string.Empty );
			return Convert.ToBase64String( output );
		}

		public string DecryptString( string szCipher )
		{
			byte[] input;
			if( UseHexaEncoding )
			{
				// Two hex digits make one byte; with an odd length the last digit is dropped, e.g.
				// 33 characters give 16 bytes.
				input = new byte[szCipher.Length / 2];
				for( int i = 0; i < input.Length; i++ )
					input[i] = Convert.ToByte( szCipher.Substring( i * 2, 2 ), 16 );
			}
			else
				input = Convert.FromBase64String( szCipher );
			return Encoding.UTF8.GetString( Process( false, input ) );
		}

		private byte[] Process( bool bEncrypt, byte[] input )
		{
			if( _key == null ) throw new InvalidOperationException( "SeedX: SetKey was not called." );
			// PKCS7 pads to whole 16-byte blocks, so 5 bytes of text encrypt to 16 and 16 bytes to
			// 32.
			IBufferedCipher cipher = new PaddedBufferedBlockCipher( new CbcBlockCipher( new SeedEngine() ), new Pkcs7Padding() );
			cipher.Init( bEncrypt, new ParametersWithIV( new KeyParameter( _key ), _iv ) );
			return cipher.DoFinal( input );
		}
	}
}
