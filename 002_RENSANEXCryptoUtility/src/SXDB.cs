using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RENSANEX.Crypto.Utility
{
	/// <summary>
	/// P/Invoke bindings for spxdb.dll. Entry points return an int status that is checked against
	/// ERR_OK (0) and the negative ERR_ codes below, which are grouped by range: -100 to -104
	/// library, -105 to -113 common, -150s file, -200s crypto and -300s STG.
	/// </summary>
	public class SXDB
	{

		/// <summary>
		/// These are static readonly rather than const, so callers read the values at run time.
		/// Digest IDs fit in a byte (1 to 5), and cipher IDs step by 0x100 from SEED 0x100 to
		/// AES256 0x700, so the two families never share a value.
		/// </summary>
		public static readonly byte	SPX_ALGO_SHA1				= 1;
		public static readonly byte	SPX_ALGO_SHA256				= 2;
		public static readonly byte SPX_ALGO_SHA384				= 3;
		public static readonly byte SPX_ALGO_SHA512				= 4;
		public static readonly byte SPX_ALGO_MD5				= 5;

		public static readonly int	SPX_ALGO_SEED				= 0x100;
		public static readonly int	SPX_ALGO_ARIA128			= 0x200;
		public static readonly int	SPX_ALGO_ARIA192			= 0x300;
		public static readonly int	SPX_ALGO_ARIA256			= 0x400;
		public static readonly int	SPX_ALGO_AES128				= 0x500;
		public static readonly int	SPX_ALGO_AES192				= 0x600;
		public static readonly int	SPX_ALGO_AES256				= 0x700;

		/// <summary>
		/// The Base64 flags 0x10 and 0x20 lie outside the digest ID range of 1 to 5.
		/// </summary>
		public static readonly byte	SPX_BASE64_ENCODE			= 0x10;
		public static readonly byte	SPX_BASE64_DECODE			= 0x20;

		/// <summary>
		/// Digest output sizes in bytes. For example, SHA-256 yields 32 bytes, which become 44
		/// characters once Base64 encoded.
		/// </summary>
		public static readonly byte SPX_SHA1_LEN				= 20;
		public static readonly byte SPX_SHA256_LEN				= 32;
		public static readonly byte SPX_SHA384_LEN				= 48;
		public static readonly byte SPX_SHA512_LEN				= 64;
		public static readonly byte SPX_MD5_LEN					= 16;

        /* DLL return value */
        public static readonly int ERR_OK                     = 0;

        /* Library 관련 ERROR */
        public static readonly int ERR_LIB_FAIL               = -100;
        public static readonly int ERR_LIB_INIT_FAIL          = -101;
        public static readonly int ERR_LIB_NOT_INITIALIZED    = -102;
        public static readonly int ERR_GET_ENV_FAIL           = -103;
        public static readonly int ERR_CONF_LOAD_FAIL         = -104;

        /* 공통 ERROR */
        public static readonly int ERR_MALLOC_FAIL            = -105;
        public static readonly int ERR_INVALID_PARAMETER      = -106;
        public static readonly int ERR_INVALID_ALGO           = -107;
        public static readonly int ERR_INVALID_CTX            = -108;
        public static readonly int ERR_INVALID_DATA           = -109;
        public static readonly int ERR_BUFFER_TOO_SMALL       = -110;
        public static readonly int ERR_DATA_SIZE_TOO_LONG     = -111;
        public static readonly int ERR_NOT_EXIST              = -112;
        public static readonly int ERR_ACCESS_FAIL            = -113;

        /*  File ERROR */
        public static readonly int ERR_FILE_FAIL              = -150;
        public static readonly int ERR_FILE_OPEN_FAIL         = -151;
        public static readonly int ERR_FILE_READ_FAIL         = -152;
        public static readonly int ERR_FILE_WRITE_FAIL        = -153;
        public static readonly int ERR_MAKE_DIR_FAIL          = -154;

        /* 암호 관련 ERROR */
        public static readonly int ERR_BASE64_ENCODE_FAIL     = -201;
        public static readonly int ERR_BASE64_DECODE_FAIL     = -202;
        public static readonly int ERR_ENCRYPT_FAIL           = -203;
        public static readonly int ERR_DECRYPT_FAIL           = -204;
        public static readonly int ERR_DIGEST_FAIL            = -205;
        public static readonly int ERR_RAND_FAIL              = -206;

        /* STG 관련 ERROR */
        public static readonly int ERR_STG_FAIL               = -300;
        public static readonly int ERR_STG_GEN_PASSPH         = -301;
        public static readonly int ERR_STG_ENCODE_FAIL        = -302;
        public static readonly int ERR_STG_DECODE_FAIL        = -303;
        public static readonly int ERR_STG_VERIFY_FAIL        = -304;

		/// <summary>
		/// Default marshalling applies. A C# bool goes out as a 4-byte Win32 BOOL, matching the int
		/// bBase64 parameters, and string key_id goes out as an ANSI char*. Byte and int arrays pass
		/// as pointers to their first element, and a StringBuilder as a char buffer of its capacity
		/// that the native side fills. The ref and out int and IntPtr arguments let the native
		/// side write lengths and context handles back.
		/// </summary>
		[DllImport("spxdb.dll")]
		public static extern int SPX_Initialize( IntPtr pInit );
		/// <summary>
		/// Pairs with SPX_Initialize. Both pass their IntPtr straight to native code, so
		/// IntPtr.Zero arrives as a null pointer.
		/// </summary>
		[DllImport("spxdb.dll")]
		public static extern int SPX_Finalize( IntPtr pFinal );

		//int	SPX_GetLibInfo	( SPX_LIB_INFO* pInfo	);
		[DllImport("spxdb.dll")]
		public static extern int SPX_GetLibInfo ( out SPX_LIB_INFO pInfo );

		//int SPX_Random(unsigned char* buff, int size);
		[DllImport("spxdb.dll")]
		public static extern int SPX_Random( byte[] buff, int size );

		//intSPX_AlgoSize(int algoID, int len);
		[DllImport("spxdb.dll")]
		public static extern int SPX_AlgoSize( Int32 algo_id, int len );

		#region Symmetric-key Encryption

		/*int	SPX_EncryptData( SXCTX* ctx, unsigned char* input
		, int inlen, unsigned char* output, int* outlen, int bBase64 ); */
		[DllImport("spxdb.dll")]
		public static extern int SPX_EncryptData( IntPtr ctx, byte[] input
			, int inlen, byte[] output, ref int outlen, bool bBase64 );

		//int	SPX_DecryptData( SXCTX* ctx, unsigned char* input
		//	, int inlen, unsigned char* output, int* outlen, int bBase64 );

		[DllImport("spxdb.dll")]
		public static extern int SPX_DecryptData( IntPtr ctx, byte[] input
			, int inlen, byte[] output, ref int outlen, bool bBase64 );

		//int SPX_GetDefaultCipherCTX(SXCTX* ctx);
		[DllImport("spxdb.dll")]
		public static extern int SPX_GetDefaultCipherCTX(ref IntPtr ctx);
		
		//int	SPX_CipherCTXNew( char* key_id, int algoID, SXCTX** ctx );
		[DllImportAttribute( "spxdb.dll", EntryPoint = "SPX_CipherCTXNew" )]
		public static extern int SPX_CipherCTXNew( string key_id, Int32 algoID, ref IntPtr ctx );

		//int	SPX_CipherCTXFree( SXCTX* ctx );
		[DllImport("spxdb.dll")]
		public static extern int SPX_CipherCTXFree( IntPtr ctx );

		#endregion

		#region Message Digest

		//int	SPX_DigestCTXNew (char* key_id, int algoID, SXCTX** ctx);
		[DllImportAttribute( "spxdb.dll", EntryPoint = "SPX_DigestCTXNew" )]
		public static extern int SPX_DigestCTXNew( string key_id, Int32 algoID, ref IntPtr ctx );

		//Cipher와 달리 DigestCTX에 대한 Default Key를 제공하지 않습니다
		//이 API를 사용한 경우 ctx의 key_id 필드에 "DEFAULT_KEY_ID"가 지정됩니다.
		//int SPX_GetDefaultDigestCTX(SXCTX* ctx); 
		[DllImport("spxdb.dll")]
		public static extern int SPX_GetDefaultDigestCTX(ref IntPtr ctx);
 
		//int	SPX_DigestCTXFree(SXCTX* ctx);
		[DllImport("spxdb.dll")]
		public static extern int SPX_DigestCTXFree( IntPtr ctx );

		//int SPX_HashData(SXCTX* ctx, unsigned char* input, int inlen, unsigned char* output, int* outlen, int bBase64);
		[DllImport("spxdb.dll")]
		public static extern int SPX_HashData( IntPtr ctx, byte[] input, int inlen, byte[] output, ref int outlen, bool bBase64 );

		//int	SPX_HashDataEx(SXCTX* ctx, unsigned char* input, int inlen, unsigned char* output, int* outlen, int bBase64);
		[DllImport("spxdb.dll")]
		public static extern int SPX_HashDataEx( IntPtr ctx, byte[] input, int inlen, byte[] output, ref int outlen, bool bBase64 );

		//int	SPX_HMACData(SXCTX* ctx, unsigned char* input, int inlen, unsigned char* output, int* outlen, int bBase64);
		[DllImport("spxdb.dll")]
		public static extern int SPX_HMACData( IntPtr ctx, byte[] input, int inlen, byte[] output, ref int outlen, bool bBase64 );

		#endregion

		#region Query Keystore

		//int	SPX_GetKeyInfo(SXCTX* ctx, SPX_KEY_INFO* pInfo);
		[DllImport("spxdb.dll")]
		public static extern int SPX_GetKeyInfo( IntPtr ctx, out SPX_KEY_INFO pInfo );

		//int	SPX_GetKeyIDList	( char* pKeyIDList, int* len	);
		[DllImport("spxdb.dll")]
		public static extern int SPX_GetKeyIDList( StringBuilder pKeyIDList, out int len );

		//int	SPX_GetAlgoList( int* pAlgoList	);
		[DllImport("spxdb.dll")]
		public static extern int SPX_GetAlgoList( int[] pAlgoList );

		#endregion

		#region Hash with Salt

		//int	SPX_HashDataWithSaltKey(SXCTX* ctx, unsigned char* input, int inlen,	unsigned char* output, int* outlen,	int bBase64);
		[DllImport("spxdb.dll")]
		public static extern int SPX_HashDataWithSaltKey( IntPtr ctx, byte[] input, int inlen, byte[] output, ref int outlen, bool bBase64 );
		#endregion
	}
}
