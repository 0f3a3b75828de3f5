namespace RENSANEX.Common.Code
{
    /// <summary>
    /// Holds fixed codes and endpoint paths only; every member is a compile-time constant, so
    /// changing a value requires rebuilding every assembly that references it.
    /// </summary>
    public class CommonCode
    {

        /// <summary>
        /// 전표 생성시 전송할 항목이 더존 아마랑스 사이트에 등록되었는지 확인하는 기능의 URI입니다.
        /// </summary>
        public static class 더존아마란스
        {
            /// <summary>
            /// 테스트 URL 주소
            /// </summary>
            public const string BASE_URL_TEST = "https://dev.amaranth10.co.kr/";

            /// <summary>
            /// 과세유형구분코드
            /// </summary>
            public static class 과세유형구분코드
            {
                /// <summary>
                /// Codes are two-digit strings and are compared as strings, so "11" matches but the
                /// number 11 or " 11" does not.
                /// </summary>
                public const string 일반과세자 = "11";
                public const string 간이과세자 = "12";
                public const string 면세사업자 = "13";
                public const string 비영리법인 = "14";
                public const string 휴업자 = "20";
                public const string 폐업자 = "30";
                public const string 알수없음 = "99";

                /// <summary>
                /// 과세유형구분코드에 대한 명칭을 얻어옵니다.
                /// </summary>
                /// <param name="sz과세유형구분코드"> 과세유형구분코드 </param>
                /// <returns></returns>
                public static string 유형명(string sz과세유형구분코드)
                {
                    // A C# string switch compares ordinally and case-sensitively; a null code
                    // falls through to the default branch without throwing.
                    switch (sz과세유형구분코드)
                    {
                        case 일반과세자: return "일반과세자";
                        case 간이과세자: return "간이과세자";
                        case 면세사업자: return "면세사업자";
                        case 비영리법인: return "비영리법인";
                        case 휴업자: return "휴업자";
                        case 폐업자: return "폐업자";
                        case 알수없음: return "알수없음";
                        // Unknown, null or empty codes yield an empty string rather than an
                        // exception, so callers cannot tell an unrecognised code from a missing
                        // one.
                        default: return "";
                    }
                }
            }

            #region 더존 아마란스 CMS GW연동 API URI

            /// <summary>
            /// Paths begin with a slash while BASE_URL_TEST ends with one, so joining them by plain
            /// concatenation produces a doubled slash.
            /// </summary>
            public static class URI
            {
                /// <summary>
                /// CMS GW연동 로그인 정보조회(더존 아마랑스 CMS연동의 경우 로그인이 필요하지 않습니다.)
                /// </summary>
                public const string 로그인 = "/gw/gw050A02";

                #region 은행(계좌거래/집금)

                /// <summary>
                /// CMS 은행계좌 거래내역 조회
                /// </summary>
                public const string 계좌거래내역조회 = "/system/cmsCommon/00a00001";

                /// <summary>
                /// CMS 은행계좌 거래내역 등록
                /// </summary>
                public const string 계좌거래내역삽입 = "/system/cmsCommon/00a01001";

                /// <summary>
                /// CMS 은행계좌 거래내역 갱신
                /// </summary>
                public const string 계좌거래내역갱신 = "/system/cmsCommon/00a02001";

                /// <summary>
                /// CMS 은행계좌 거래내역 삭제
                /// </summary>
                public const string 계좌거래내역삭제 = "/system/cmsCommon/00a03001";

                /// <summary>
                /// CMS 은행집금 결과내역 조회
                /// </summary>
                public const string 집금결과내역조회 = "/system/cmsCommon/00a00002";

                /// <summary>
                /// CMS 은행집금 결과내역 등록
                /// </summary>
                public const string 집금결과내역삽입 = "/system/cmsCommon/00a01002";

                /// <summary>
                /// CMS 은행집금 결과내역 갱신
                /// </summary>
                public const string 집금결과내역갱신 = "/system/cmsCommon/00a02002";

                /// <summary>
                /// CMS 은행집금 결과내역 삭제
                /// </summary>
                public const string 집금결과내역삭제 = "/system/cmsCommon/00a03002";

                #endregion

                #region 카드(승인/청구)

                /// <summary>
                /// CMS 카드승인 거래내역 조회
                /// </summary>
                public const string 카드승인내역조회 = "/system/cmsCommon/00a00003";

                /// <summary>
                /// CMS 카드승인 거래내역 등록
                /// </summary>
                public const string 카드승인내역삽입 = "/system/cmsCommon/00a01003";

                /// <summary>
                /// CMS 카드승인 거래내역 갱신
                /// </summary>
                public const string 카드승인내역갱신 = "/system/cmsCommon/00a02003";

                /// <summary>
                /// CMS 카드승인 거래내역 삭제
                /// </summary>
                public const string 카드승인내역삭제 = "/system/cmsCommon/00a03003";

                /// <summary>
                /// CMS 카드청구 거래내역 조회
                /// </summary>
                public const string 카드청구내역조회 = "/system/cmsCommon/00a00004";

                /// <summary>
                /// CMS 카드청구 거래내역 등록
                /// </summary>
                public const string 카드청구내역삽입 = "/system/cmsCommon/00a01004";

                /// <summary>
                /// CMS 카드청구 거래내역 갱신
                /// </summary>
                public const string 카드청구내역갱신 = "/system/cmsCommon/00a02004";

                /// <summary>
                /// CMS 카드청구 거래내역 삭제
                /// </summary>
                public const string 카드청구내역삭제 = "/system/cmsCommon/00a03004";

                #endregion

                #region 가상계좌

                /// <summary>
                /// CMS 가상계좌 거래내역 조회
                /// </summary>
                public const string 가상계좌거래내역조회 = "/system/cmsCommon/00a00005";

                /// <summary>
                /// CMS 가상계좌 거래내역 등록
                /// </summary>
                public const string 가상계좌거래내역삽입 = "/system/cmsCommon/00a01005";

                /// <summary>
                /// CMS 가상계좌 거래내역 갱신
                /// </summary>
                public const string 가상계좌거래내역갱신 = "/system/cmsCommon/00a02005";

                /// <summary>
                /// CMS 가상계좌 거래내역 삭제
                /// </summary>
                public const string 가상계좌거래내역삭제 = "/system/cmsCommon/00a03005";

                #endregion

                #region 대량이체(CMS 지급)

                /// <summary>
                /// CMS 대량이체 내역 조회
                /// </summary>
                public const string 대량이체내역조회 = "/system/cmsCommon/00a01006";

                /// <summary>
                /// CMS 대량이체 결과 갱신
                /// </summary>
                public const string 대량이체결과갱신 = "/system/cmsCommon/00a03006";

                #endregion

            }

            #endregion
        }

        /// <summary>
        /// 값 여부 코드
        /// </summary>
        public static class 여부
        {
            /// <summary>
            /// Two encodings of the same yes/no exist side by side; a value stored as "Y" never
            /// equals 여 ("1"), so compare against the encoding the field actually uses.
            /// </summary>
            public const string YES = "Y";
            public const string NO = "N";

            public const string 여 = "1"; 
            public const string 부 = "0";
        }
    }
}
