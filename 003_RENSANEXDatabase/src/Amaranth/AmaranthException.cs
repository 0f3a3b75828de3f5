/*
 * Wraps an error with an HTTP status and an ERP response code and message beside its text, and
 * prints all four on separate lines.
 */
using System;
using System.Runtime.Serialization;


namespace RENSANEX.Database.Amaranth
{
    [Serializable]
    public class AmaranthException : Exception
    {
        protected int _httpStatus;
        public int HttpStatus { get { return _httpStatus; } }

        protected int _erpResponseCode;
        public int ErpResponseCode { get { return _erpResponseCode; } }

        protected string _erpResponseMessage;
        public string ErpResponseMessage { get { return _erpResponseMessage; } }


        /// <summary>
        /// This serialization constructor sets none of the three fields, so they keep their
        /// defaults of 0 and null.
        /// </summary>
        protected AmaranthException(SerializationInfo info, StreamingContext context) : base(info, context) { }


        /// <summary>
        /// The shorter constructors fill unset values with -1 for HTTP status, -999 for the ERP
        /// code and null for its message.
        /// </summary>
        public AmaranthException(string message) : this(-1, message, -999, null) { }
        public AmaranthException(int httpStatus, string message) : this(httpStatus, message, -999, null) { }
        public AmaranthException(int httpStatus, string message, int erpResponseCode, string erpResponseMessage) : base(message)
        {
            _httpStatus = httpStatus;
            _erpResponseCode = erpResponseCode;
            _erpResponseMessage = erpResponseMessage;
        }

 
        /// <summary>
        /// This replaces the base output, so the stack trace and inner exception are not printed.
        /// </summary>
        public override string ToString()
        {
            string msg = $"Http status : {_httpStatus}\n"
                + $"Exception message : {Message}\n"
                + $"ERPResponse code : {_erpResponseCode}\n"
                + $"ERPResponse message : {_erpResponseMessage}";

            return msg;
        }
    }
}
