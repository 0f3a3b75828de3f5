namespace GenericParsing
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// State of parser
    /// </summary>
    [ComVisible(false)]
    public enum ParserState
	{
        /// <summary>
        /// Initial state where no data source had been assigned
        /// </summary>
        NoDataSource,
        /// <summary>
        /// Parser is ready to begin reading and parsing
        /// </summary>
        Ready,
        /// <summary>
        /// The parser is currently reading and parsing data
        /// </summary>
		Parsing,
        /// <summary>
        /// All data has been read and parsed
        /// </summary>
		Finished
	}
}
