/*
 * Record of one HTTP exchange with the Amaranth API. AmaranthService creates a new instance for
 * each request it sends. It fills ApiUrl, RequestMessage and RequestTime just before waiting for
 * the reply, then fills ResponseMessage and ResponseTime from the response body or, on failure,
 * from the exception message. Times are kept as the strings DateHelper.CurrentTime returns.
 * AmaranthService does not set ContractId or UserId.
 */
using System;

namespace RENSANEX.Database.Amaranth
{
    [Serializable]
    public class AmaranthLog
    {
        /// <summary>
        /// 계약아이디
        /// </summary>
        private string contractId;
        public string ContractId
        {
            set { contractId = value; }
            get { return contractId; }
        }

        /// <summary>
        /// 사용자아이디
        /// </summary>
        private string userId;
        public string UserId
        {
            set { userId = value; }
            get { return userId; }
        }

        /// <summary>
        /// 호출에이피아이명
        /// </summary>
        private string apiName;
        public string ApiName
        {
            set { apiName = value; }
            get { return apiName; }
        }

        /// <summary>
        /// 호출에이피아이URL
        /// </summary>
        private string apiUrl;
        public string ApiUrl
        {
            set { apiUrl = value; }
            get { return apiUrl; }
        }

        /// <summary>
        /// 요청시각
        /// </summary>
        private string requestTime;
        public string RequestTime
        {
            set { requestTime = value; }
            get { return requestTime; }
        }

        /// <summary>
        /// 요청메시지
        /// </summary>
        private string requestMessage;
        /// <summary>
        /// For the login call the password is written as **** here, although the body that is sent
        /// carries it.
        /// </summary>
        public string RequestMessage
        {
            set { requestMessage = value; }
            get { return requestMessage; }
        }

        /// <summary>
        /// 응답시각
        /// </summary>
        private string responseTime;
        public string ResponseTime
        {
            set { responseTime = value; }
            get { return responseTime; }
        }

        /// <summary>
        /// 응답메시지
        /// </summary>
        private string responseMessage;
        /// <summary>
        /// On failure this holds the exception message rather than a server body.
        /// </summary>
        public string ResponseMessage
        {
            set { responseMessage = value; }
            get { return responseMessage; }
        }


        /// <summary>
        /// Leaves every field null; each value is assigned through its property afterwards.
        /// </summary>
        public AmaranthLog()
        {
            
        } // Default .ctor
    } // End of class AmaranthLog
}
