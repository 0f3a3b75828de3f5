using System.IO;

namespace RENSANEX.Crypto.Properties
{
	/// <summary>
	/// Resources embedded in this assembly.
	/// </summary>
	internal static class Resources
	{
		private static string _certinfo;

		/// <summary>
		/// Issuer table (certinfo.xml): one certinfo row per certificate-policy OID.
		/// </summary>
		internal static string certinfo
		{
			get
			{
				if (_certinfo == null)
				{
					using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("RENSANEX.Crypto.Properties.certinfo.xml"))
					using (StreamReader reader = new StreamReader(stream))
						_certinfo = reader.ReadToEnd();
				}
				return _certinfo;
			}
		}
	}
}
