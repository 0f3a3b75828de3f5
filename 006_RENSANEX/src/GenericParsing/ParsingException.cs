namespace GenericParsing
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception raised when an exception is thrown during the parsing process
    /// </summary>
    [Serializable, ComVisible(false)]
    public class ParsingException : Exception
    {
        #region Private Constant Fields
        /// <summary>
        /// These strings are the keys for the row and column in serialization data. GetObjectData
        /// and the deserializing constructor must use the same keys, or deserialization cannot find
        /// the values.
        /// </summary>
        private const String FILE_ROW_NUMBER = "FileRowNumber";
        private const String COLUMN_NUMBER = "ColumnNumber";
        #endregion

        #region Private Fields
        /// <summary>
        /// Row number of parsed file where exception was thrown. 
        /// </summary>
        private int fileRowNumber;

        /// <summary>
        /// Index of column where exception was thrown. 
        /// </summary>
        private int columnNumber;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of ParsingException given the specified values for the exception's
        /// message, file row number, and column number.
        /// </summary>
        /// <param name="strMessage">Message describing reason for exception.</param>
        /// <param name="intFileRowNumber">Row number where exception was raised.</param>
        /// <param name="intColumnNumber">Column number where exception was raised.</param>
        public ParsingException(String strMessage, int intFileRowNumber, int intColumnNumber)
            : base(strMessage)
        {
            // Setup exception data
            this.fileRowNumber = intFileRowNumber;
            this.columnNumber = intColumnNumber;
        }

        /// <summary>
        /// The runtime calls this when deserializing. It reads back the two values that
        /// GetObjectData stored, so any field added to one must also be added to the other.
        /// </summary>
        protected ParsingException(SerializationInfo sInfo, StreamingContext sContext)
            : base(sInfo, sContext)
        {
            //Setup exception data using information from serialization context
            this.fileRowNumber = sInfo.GetInt32(FILE_ROW_NUMBER);
            this.columnNumber = sInfo.GetInt32(COLUMN_NUMBER);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the file row number where the exception was raised.
        /// </summary>
        public int FileRowNumber
        {
            get { return this.fileRowNumber; }
        }

        /// <summary>
        /// Gets the column number where the exception was raised.
        /// </summary>
        public int ColumnNumber
        {
            get { return this.columnNumber; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds exception data to the existing SerializationInfo.
        /// </summary>
        /// <param name="info">SerializationInfo to add the exception information to.</param>
        /// <param name="context">StreamingContext for the serialization process.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //Invoke base GetObjectData
            base.GetObjectData(info, context);

            //Add custom exception data to information
            info.AddValue(FILE_ROW_NUMBER, this.fileRowNumber);
            // The base call above stores the message and stack trace before these two values are
            // added.
            info.AddValue(COLUMN_NUMBER, this.columnNumber);
        }
        #endregion
    }
}
