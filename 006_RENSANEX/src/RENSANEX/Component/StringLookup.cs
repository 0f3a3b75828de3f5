namespace RENSANEX.Component
{
	/// <summary>
	/// The product's hidden string table is not part of this source: every id gives string.Empty.
	/// </summary>
	internal static class StringLookup
	{
		public static string LoadString(int id)
		{
			return string.Empty;
		}
	}
}
