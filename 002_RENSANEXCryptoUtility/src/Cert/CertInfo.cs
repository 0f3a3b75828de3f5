using System;
using System.Data;

namespace RENSANEX.Crypto.Cert
{
	/// <summary>
	/// Kind of certificate asked for: Individual and Corporation follow the issuer table's
	/// inividual_yn column, Unknown takes either.
	/// </summary>
	public enum CertType
	{
		Unknown,
		Individual,
		Corporation
	}

	/// <summary>
	/// One row of the issuer table.
	/// </summary>
	public class IssuerInfomation
	{
		public string 공인인증기관명 { get; set; }
		public string 공인인증기관별칭 { get; set; }
		public string 내부형식 { get; set; }
		public string OID { get; set; }
	}

	/// <summary>
	/// What CertUtility reads from a SignCert.der and its issuer row.
	/// </summary>
	public class CertInfo
	{
		public string CertFilePath { get; set; }
		public string CertName { get; set; }
		public string RegOrganization { get; set; }
		public string RegDate { get; set; }
		public string ExpDate { get; set; }
		public string SerialNo { get; set; }
		public string CertDir { get; set; }
		public string RegOrganizationName { get; set; }
		public string CertTypeName { get; set; }
		public string OID { get; set; }

		/// <summary>
		/// The issuer row in use (use_yn = Y) for the policy OID and kind of certificate, or null.
		/// </summary>
		public IssuerInfomation GetIssuerInfo( string szOid, CertType certType, DataTable dtIssuer )
		{
			foreach( DataRow dr in dtIssuer.Rows )
			{
				if( dr["oid"].ToString() != szOid || dr["use_yn"].ToString() != "Y" ) continue;
				bool bIndividual = dr["inividual_yn"].ToString() == "Y";
				if( certType == CertType.Individual && !bIndividual ) continue;
				if( certType == CertType.Corporation && bIndividual ) continue;

				IssuerInfomation info = new IssuerInfomation();
				info.공인인증기관명 = dr["certfication_name"].ToString();
				info.공인인증기관별칭 = dr["certfication_nick"].ToString();
				info.내부형식 = dr["division"].ToString();
				info.OID = szOid;
				return info;
			}
			return null;
		}
	}
}
