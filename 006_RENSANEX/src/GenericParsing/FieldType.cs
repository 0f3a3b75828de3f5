namespace GenericParsing
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Type of parsing field
    /// </summary>
    [ComVisible(false)]
	public enum FieldType
	{
		/// <summary>
		/// Delimited field
		/// </summary>
		Delimited,
		/// <summary>
		/// FixedWidth field
		/// </summary>
		FixedWidth
	};
}
