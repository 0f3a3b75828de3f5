/*
 * Finds certificate folders on this machine and turns each into a CertInfo. GetCertList gathers
 * NPKI roots from a LocalLow folder (or every user profile), both Program Files folders and other
 * ready drives. It then keeps each cn=* subfolder holding SignCert.der and SignPri.key whose
 * certificate GetCertInfo accepts, one per serial. GetCertInfo picks the issuer through
 * DT_IssuerInfo, which fills itself from the embedded certinfo XML on first use.
 * CopyTemporaryCertToFixedDrive copies removable-drive certificates under Program Files and tags
 * them with a DeleteMark file, which DeleteTemporaryCert later looks for; failures are written to
 * Trace, not thrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Diagnostics;
using System.Collections;

using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

using RENSANEX.Common.Utility;

using RENSANEX.Crypto.Cert;

namespace RENSANEX.Crypto.Utility 
{
	public class CertUtility
	{
		#region DataTable
		/// <summary>
		/// Shared by all callers; it starts with no columns, so the first read of DT_IssuerInfo
		/// loads it.
		/// </summary>
		private static DataTable _DT_IssuerInfo         = new DataTable();
		public  static DataTable DT_IssuerInfo
		{
			get
			{
				// The lock serialises the first load so two threads don't both add columns and
				// read the XML into the same table.
				lock( _DT_IssuerInfo )
				{
					if( _DT_IssuerInfo == null || !( _DT_IssuerInfo.Columns.Count > 0 ) )
						InitIssuerInfo();

					return _DT_IssuerInfo; 
				}
			}
		}
		#endregion
		#region Private Method.
		private static void AddColumn()
		{
			if( _DT_IssuerInfo == null )_DT_IssuerInfo = new DataTable();

			// The table name and the six columns are set before ReadXml so the resource's rows map
			// onto them.
			_DT_IssuerInfo.TableName = "certinfo";

			DataHelper.DataTable_AddColumns( _DT_IssuerInfo, 
				new string[] { "oid", "division", "certfication_name","certfication_nick", "use_yn", "inividual_yn" } );
		}
		#endregion
	    #region Method.

		public static void InitIssuerInfo()
		{
			if( _DT_IssuerInfo == null || !( _DT_IssuerInfo.Columns.Count > 0 ) )
				AddColumn();
          
			XmlDocument doc = new XmlDocument();
			// The issuer rows come from the embedded certinfo resource string; XmlNodeReader feeds
			// the parsed document to DataTable.ReadXml.
			doc.LoadXml( RENSANEX.Crypto.Properties.Resources.certinfo );

			XmlReader reader = new XmlNodeReader( doc );

			_DT_IssuerInfo.ReadXml( reader ); 
		}

		
		/// <summary>
		/// The shorter overloads use CertType.Unknown and DriveType.Unknown, which searches both
		/// fixed and removable locations.
		/// </summary>
		public static ArrayList GetCertList( string sLocalAppDataLowFolder )
		{
			return CertUtility.GetCertList( sLocalAppDataLowFolder, CertType.Unknown, DriveType.Unknown );
		}

		public static ArrayList GetCertList( string sLocalAppDataLowFolder, CertType certType )
		{
			return CertUtility.GetCertList( sLocalAppDataLowFolder, certType, DriveType.Unknown );
		}

		/// <summary>
		/// Builds the NPKI roots in a fixed order (LocalLow or user profiles, Program Files,
		/// Program Files (x86), then other drives) and walks each; since a repeated serial is
		/// dropped, the copy found first wins. Returns a list in every case, empty when nothing
		/// qualifies or an error occurs.
		/// </summary>
		public static ArrayList GetCertList( string sLocalAppDataLowFolder, CertType certType, DriveType driveType )
		{
			ArrayList arCertList     = new ArrayList();
			ArrayList arCertPathList = new ArrayList();

			string   strCertPath = string.Empty;
			string   szCertFile = string.Empty;
			string   szKeyFile = string.Empty;
			string   szSystemDriveLetter = string.Empty;
			string[] arFolderList = null;

			CertInfo cInfo = null;
			DriveInfo[] arDriveList = null;

			try
			{
				szSystemDriveLetter = GetProgramFilesFolder();
				// Keeps the drive root: "C:\Program Files" gives "C:\", used for the USERS folder
				// and to exclude the system drive from the drive scan.
				szSystemDriveLetter = szSystemDriveLetter.Substring( 0, 3 );
	            
				if( ( driveType.Equals( DriveType.Unknown ) || driveType.Equals( DriveType.Fixed ) ) && !string.IsNullOrEmpty( sLocalAppDataLowFolder ) )
				{
					strCertPath = sLocalAppDataLowFolder;
					strCertPath += @"\NPKI";

					if( Directory.Exists( strCertPath ) )
					{
						arCertPathList.Add( strCertPath );
					}
						// Windows 확장보안 모드에 대한 처리 
					else if( sLocalAppDataLowFolder.Contains( "ALLUSERS" ) )
					{
						// When the given LocalLow path has no NPKI and contains "ALLUSERS"
						// (case-sensitive), each folder under the system drive's USERS is tried as
						// a profile, e.g. C:\USERS\x\AppData\LocalLow\NPKI.
						string[] userArr = Directory.GetDirectories( szSystemDriveLetter + "USERS" );
						foreach( string user in userArr )
						{
							strCertPath = user + @"\AppData\LocalLow\NPKI";
							if( Directory.Exists( strCertPath ) )
								arCertPathList.Add( strCertPath );
						}
					}

				}

				if( driveType.Equals( DriveType.Unknown ) || driveType.Equals( DriveType.Fixed ) )
				{
					strCertPath = GetProgramFilesFolder();
					strCertPath += @"\NPKI";

					if( Directory.Exists( strCertPath ) )
					{
						arCertPathList.Add( strCertPath );
					}

					strCertPath = GetProgramFilesX86Folder();
					strCertPath += @"\NPKI";

					if( Directory.Exists( strCertPath ) )
					{
						arCertPathList.Add( strCertPath );
					}
				}

				if( driveType.Equals( DriveType.Unknown ) || driveType.Equals( DriveType.Removable ) )
				{
					arDriveList = DriveInfo.GetDrives();

					foreach( DriveInfo drive in arDriveList )
					{
						// Floopy Disk는 Skip 한다.
						if( drive.Name.IndexOf("A:\\", StringComparison.CurrentCultureIgnoreCase) >= 0 )
						{
							continue;
						}

						// IsReady skips drives with no media; fixed drives other than the system
						// drive are scanned too, by comparing DriveInfo.Name such as "D:\"
						// case-insensitively with the system root.
						if( drive.IsReady && ( drive.DriveType == DriveType.Removable || (drive.DriveType == DriveType.Fixed && String.Compare( drive.Name, szSystemDriveLetter, true ) != 0 ) ) )
						{
							// Only the drive's top-level NPKI folder is a root, e.g. "E:\" gives
							// "E:\NPKI".
							strCertPath = drive.Name + "NPKI";
							if( !Directory.Exists( strCertPath ) )
							{
								continue;
							}

							arCertPathList.Add( strCertPath );
						}
					}
				}

				foreach (string npki_path in arCertPathList)
				{				
					try
					{
						// cn=* folders match at any depth below the root, so a certificate may sit
						// under any number of issuer or user subfolders.
						arFolderList = Directory.GetDirectories( npki_path, "cn=*", SearchOption.AllDirectories );

						foreach( string cert_dir in arFolderList )
						{
							// The per-folder and per-root try blocks keep one unreadable folder
							// from ending the whole scan.
							try
							{
								szCertFile = cert_dir + @"\SignCert.der";
								szKeyFile  = cert_dir + @"\SignPri.key";

								if( !File.Exists( szCertFile ) )
									continue;

								if( !File.Exists( szKeyFile ) )
									continue;

								// null covers expired, test-filtered, unparseable or unmapped
								// certificates, all of which are skipped.
								cInfo = GetCertInfo( szCertFile, certType );
								if( cInfo == null ) 
									continue;

								// CertDir is set here rather than in GetCertInfo;
								// CopyTemporaryCertToFixedDrive builds its source paths from it.
								cInfo.CertDir = cert_dir;

								if( IsExistCert( arCertList, cInfo.SerialNo ) ) 
									continue;                            

								arCertList.Add( cInfo );
							}
							catch( Exception e1 )
							{
								Trace.WriteLine( e1.ToString() ); 
							}
						}
					}
					catch( Exception e2 )
					{
						Trace.WriteLine( e2.ToString() );
					}
				}
			}
			catch( Exception e3 )
			{
				Trace.WriteLine( e3.ToString() ); 
			}
			return arCertList;
		}

		public static CertInfo GetCertInfo( string szCertFile )
		{
			return GetCertInfo(szCertFile, CertType.Unknown);
		}

		/// <summary>
		/// Reads the file twice: X509Certificate2 supplies names, validity dates and serial, while
		/// the BouncyCastle parse of the raw DER bytes supplies the extensions. Any rejection or
		/// exception returns null.
		/// </summary>
		public static CertInfo GetCertInfo(string szCertFile, CertType certType)
		{
			try
			{
				X509Certificate2 Cert = new X509Certificate2( szCertFile );

				byte[] arCertFileData = File.ReadAllBytes( szCertFile );

				X509CertificateStructure objCert = X509CertificateStructure.GetInstance( Asn1Object.FromByteArray( arCertFileData ) );

				CertInfo cInfo = new CertInfo();

				cInfo.CertFilePath = szCertFile;		// 인증서 파일의 경로
				cInfo.CertName     = Cert.GetNameInfo( X509NameType.DnsName, false );    // 인증서 호스트명 : 행정자치부 인 경우 행정자치부
				cInfo.RegOrganization = Cert.GetNameInfo( X509NameType.DnsName, true );  // 인증서 발급처 
				cInfo.RegDate      = Cert.NotBefore.ToString( "yyyyMMdd" );		        // 등록 날짜
				cInfo.ExpDate      = Cert.NotAfter.ToString( "yyyyMMdd" );              // 만료 날짜
				// SerialNumber is a hex string; dropping leading zeros makes "00A1F3" and "A1F3"
				// compare equal.
				cInfo.SerialNo     = Cert.SerialNumber.TrimStart( '0' );              

				// 인증서 만료
				if( DateHelper.Date_DDay( cInfo.ExpDate ) < 0 ) return null;

				// 테스트 인증서는 제외한다.
				if( certType.Equals( CertType.Corporation ) && cInfo.RegOrganization.ToUpper().Contains( "TEST" ) ) return null; 

				IssuerInfomation infomation = null;

				X509Extensions Extensions = objCert.TbsCertificate.Extensions;
				// A certificate without extensions carries no policy, so it is rejected.
				if( Extensions == null ) return null;

				foreach( DerObjectIdentifier oid in Extensions.ExtensionOids )
				{
					Org.BouncyCastle.Asn1.X509.X509Extension extension = Extensions.GetExtension( oid );
					Asn1Object value = Asn1Object.FromByteArray( extension.Value.GetOctets() );

					// Only the first PolicyInformation of the CertificatePolicies extension picks
					// the issuer row; other extensions are parsed but ignored.
					if( oid.Equals( X509Extensions.CertificatePolicies ) )
					{
						Asn1Sequence sq = (Asn1Sequence)value;

						PolicyInformation policyInformation = PolicyInformation.GetInstance( sq[0] );

						// The policy OID, the requested CertType and the issuer table go to
						// CertInfo.GetIssuerInfo; a null result means no matching issuer.
						infomation = cInfo.GetIssuerInfo( policyInformation.PolicyIdentifier.Id, certType, DT_IssuerInfo );
					}
				}
	            
				if( infomation == null ) return null;

				// An issuer name "X" with alias "Y" gives "X(Y)".
				cInfo.RegOrganizationName = string.Format( "{0}({1})", infomation.공인인증기관명, infomation.공인인증기관별칭 );
				cInfo.CertTypeName        = infomation.내부형식;
				cInfo.OID                 = infomation.OID;

				return cInfo;
			}
			catch( Exception e1 )
			{
				Trace.WriteLine( e1.ToString() ); 

				return null;
			}
		}

		/// <summary>
		/// Copies each removable-drive certificate to the same relative path under the system
		/// drive's Program Files, e.g. E:\NPKI\a\cn=b to C:\Program Files\NPKI\a\cn=b, where
		/// GetCertList and DeleteTemporaryCert look.
		/// </summary>
		public static void CopyTemporaryCertToFixedDrive()
		{
			string strFromCertPath   = string.Empty;
			string strRelativePath   = string.Empty;
			string strCertPath       = string.Empty;
			string strTargetDeleteMarkFile = string.Empty;
			string szProgramFilesFolder = string.Empty;

			szProgramFilesFolder = GetProgramFilesFolder();
			
			ArrayList arCertList = GetCertList( string.Empty, CertType.Unknown, DriveType.Removable );
			if( arCertList == null ) return;

			foreach( CertInfo cInfo in arCertList )
			{
				// GetDirectoryRoot gives "E:\", so removing it leaves the path relative to the
				// drive.
				strRelativePath = cInfo.CertDir.Replace( Directory.GetDirectoryRoot( cInfo.CertDir ), string.Empty );

				strCertPath = szProgramFilesFolder + @"\" + strRelativePath;
				// A target that already holds a certificate with the same serial, or a valid
				// certificate of the user's own (one without a DeleteMark), is left alone; otherwise
				// its files are overwritten.
				if( Directory.Exists( strCertPath ) )
				{
					// Read with CertType.Unknown; a null target (unreadable, expired or unmapped)
					// passes both checks below and gets overwritten.
					CertInfo cInfo_Target = GetCertInfo( strCertPath + @"\SignCert.der" ); // 대상 드라이버에 존재하는 인증서

					// 복사하고자 하는 인증서가 이전에 복사한 인증서에 SerialNo 와 일치할 경우는
					// 인증서를 복사하지 않고, 다음으로 넘어간다. 
					if( cInfo_Target != null && cInfo.SerialNo.Equals( cInfo_Target.SerialNo ) )
					{
						continue;
					}

					// 임시로 복사한 것이 아닌(DeleteMark 없는) 인증서는 덮어쓰지 않는다.
					if( cInfo_Target != null && !File.Exists( strCertPath + @"\DeleteMark" ) )
					{
						continue;
					}
				}
				else 
				{
					// A folder that cannot be created (no write rights) skips this certificate only.
					try
					{
						Directory.CreateDirectory( strCertPath );
					}
					catch( Exception e3 )
					{
						Trace.WriteLine( e3.ToString() );
						continue;
					}
				}

				try
				{
					File.Copy( cInfo.CertDir + @"\SignCert.der", strCertPath + @"\SignCert.der", true );
					File.Copy( cInfo.CertDir + @"\SignPri.key" , strCertPath + @"\SignPri.key", true );

					strTargetDeleteMarkFile = strCertPath + @"\DeleteMark";

					// The mark is created only when missing; DeleteTemporaryCert checks only that
					// it exists, not its text.
					if( !File.Exists( strTargetDeleteMarkFile ) )
					{
						using( StreamWriter sw = File.CreateText( strTargetDeleteMarkFile ) )
						{
							sw.WriteLine( "IB_TempCert" );
						}
					}
				}
				catch( Exception e2 )
				{
					Trace.WriteLine( e2.ToString() );
				}			      
			}
		}

		/// <summary>
		/// Deletes, with all contents, each cn=* folder under Program Files\NPKI that holds a
		/// DeleteMark; folders without the mark stay. A single exception ends the whole pass.
		/// </summary>
		public static void DeleteTemporaryCert()
		{
			string[] arDirectoryList;
			string   szDeleteMarkFile;
			string   szNpkiFolder = string.Empty;

			szNpkiFolder = GetProgramFilesFolder();          
			szNpkiFolder += @"\NPKI";

			try
			{
				if( Directory.Exists( szNpkiFolder ) )
				{
					arDirectoryList = Directory.GetDirectories( szNpkiFolder, "cn=*", SearchOption.AllDirectories );

					foreach( string szDir in arDirectoryList )
					{
						szDeleteMarkFile = szDir + @"\DeleteMark";

						if( File.Exists( szDeleteMarkFile ) )
							Directory.Delete( szDir, true );
					}
				}
			}
			catch( Exception e1 )
			{
				Trace.WriteLine( e1.ToString() );
			}
		}


		/// <summary>
		/// Uses only the first three characters of the ProgramFiles path, e.g. "C:\", and appends a
		/// fixed name, so a 32-bit process given "C:\Program Files (x86)" still gets "C:\Program
		/// Files".
		/// </summary>
		private static string GetProgramFilesFolder()
		{                        
			string strRoot = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
			strRoot = strRoot.Substring( 0, 3 );
			return strRoot + @"Program Files";
		}

		/// <summary>
		/// Same drive root with the fixed "Program Files (x86)" name, returned whether or not the
		/// folder exists.
		/// </summary>
		private static string GetProgramFilesX86Folder()
		{                        
			string strRoot = System.Environment.GetFolderPath( System.Environment.SpecialFolder.ProgramFiles );

			strRoot = strRoot.Substring( 0, 3 );
			return strRoot + @"Program Files (x86)";
		}		

		/// <summary>
		/// Resolved through SystemHelper's LocalLow known folder; this is the kind of path
		/// GetCertList takes as its first argument.
		/// </summary>
		public static string GetLocalAppDataLowFolder()
		{
			string strKnownFolderPath = string.Empty;

			strKnownFolderPath = SystemHelper.GetKnownFolderPath( SystemHelper.KnownFolderId.LocalAppDataLow );

			return strKnownFolderPath;			
		}

		#region Check Exist
		/// <summary>
		/// Linear search using exact, case-sensitive string equality on SerialNo.
		/// </summary>
		private static bool IsExistCert( ArrayList arCertList, string szSerialNo )
		{
			foreach( CertInfo cInfo in arCertList )
			{
				if( cInfo.SerialNo == szSerialNo )
					return true;
			}
			return false;
		}
		#endregion
	    #endregion
	}
}
