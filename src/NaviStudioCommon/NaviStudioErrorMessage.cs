/*
 * Maps a numeric API error code to a message ID string such as "Protocol2_txt#36".
 * GetErrorMessageID first checks four code ranges and one exact code. It then checks groups of
 * type numbers, taken from the low 12 bits of the code, and each group hands the code to its own
 * lookup table. Last come the ITT common codes, matched by full value. Branches are tested in
 * order and the first match wins; a code matched by none gives "Other_txt#05". The remaining
 * helpers pull the interface type, function, detail code and type fields out of a code.
 */
namespace NaviStudioCommon
{
    public static class NaviStudioErrorMessage
    {
        public static string GetErrorMessageID(uint uErrorCode)
        {
            // Range starts. Each range ends at its start plus the detail code, bits 12 to 19, of
            // the code being tested.
            const uint uAPI_ERROR_HTTP_SERVER_ERROR_START = 0x6100021C;
            const uint uAPI_ERROR_HTTP_CLIENT_ERROR_START = 0x61000336;
            const uint uAPI_ERROR_HTTP_REDIRECTION_START = 0x61000257;
            const uint uAPI_ERROR_SVR_NDS_COMMON_START = 0x61000190;
            const uint uAPI_ERROR_REQUEST_PARAMETER_ERROR = 0x61000004;

            // Type numbers are compared with the low 12 bits of the error code. Several share a
            // value (4, 5, 7, 11, 23 and others), and the earliest branch that lists a value takes
            // every code of that type.
            const uint uAPI_ITS_TYPE_VER_UP_INFO = 2;
            const uint uAPI_ITS_TYPE_ALQ_DL_INFO = 5;
            const uint uAPI_ITS_TYPE_USER_ADD_DEL_INFO_SYNC = 11;
            const uint uAPI_ITS_TYPE_USER_ADD_DEL_INFO_SYNC_2 = 23;
            const uint uAPI_ITS_TYPE_VER_UP_PROBE_INFO = 12;
            const uint uAPI_ITS_TYPE_VER_UP_PROBE_INFO_RES = 23;
            const uint uAPI_ITS_TYPE_LOG_UPLOAD_REQ = 7;
            const uint uAPI_ITS_TYPE_LOG_UPLOAD_RES = 7;
            const uint uAPI_ITS_TYPE_AUTHENTICATION = 24;
            const uint uAPI_ITS_TYPE_WEATHER_BROAD = 27;
            const uint uAPI_ITS_TYPE_DATA_VER_MANAGE = 26;
            const uint uAPI_ITS_TYPE_CHECK_VER_UP = 3;
            const uint uAPI_ITS_TYPE_CHECK_VER_UP_DOWNLOAD = 5;
            const uint uAPI_ITS_TYPE_CHECK_VER_UP_DOWNLOADED = 4;
            const uint uAPI_ITS_TYPE_CHECK_VER_UP_READ_MAP = 6;
            const uint uAPI_ITS_TYPE_CHECK_VER_UP_REGI = 7;
            const uint uAPI_ITS_TYPE_CHECK_VER_UP_READ_VER = 8;
            const uint uAPI_ITS_TYPE_UPDATE_PROGRAM = 9;
            const uint uAPI_ITS_TYPE_ILL_CAR_QUESTION = 0x10;
            const uint uAPI_ITS_TYPE_GET_FILE_AND_DELETE_SDCARD = 0x04;
            const uint uAPI_ITS_TYPE_GET_FILE_AND_DELETE_ALQINFO_SDCARD = 0x05;
            const uint uAPI_ITS_TYPE_GET_FILE_AND_DELETE_RESTORE_SDCARD = 0x06;
            const uint uAPI_ITS_TYPE_GET_FILE_AND_DELETE_ALQINFO2_SDCARD = 0x08;
            const uint uAPI_ITS_TYPE_GET_FILE_AND_DELETE_SDCARD_INDEFINITELY_COMPLETION_REPRODUCTION = 0x0B;
            const uint uAPI_ITS_TYPE_CHECK_SD_STAT = 0x07;
            const uint uAPI_ITS_TYPE_CHECK_SD_INFO = 0x09;
            const uint uAPI_ITS_TYPE_UPDATE_PROGRAM_NEW_MAP_DOWNLOAD = 95;
            const uint uAPI_ITS_TYPE_VER_UP_PROBE_INFO_ALL = 127;
            const uint uAPI_ITS_TYPE_UPGRADED_INFO_AUTO_GET = 30;
            const uint uAPI_ITS_TYPE_PROBE_OF_POST_USING_MAP = 33;
            const uint uAPI_ITS_TYPE_DOWNLOAD_FAILURE_REPORT = 35;
            const uint uAPI_ITS_TYPE_PROBE_OF_POST_USING_MAP_AT_THE_SAME_TIME = 40;


            const uint uAPI_ITT_TYPE_GET_MESSAGE = 3;
            const uint uAPI_ITT_TYPE_DATA_VER_MANAGE = 5;
            const uint uAPI_ITT_TYPE_GET_SERVICE_INFO = 4;

            // Worked case: 0x6101F374 has detail code 0x1F, so a range passes only when start ≤
            // code ≤ start + 0x1F. For a code whose bits 12 to 19 are zero, such as 0x6100021C,
            // the range is the start alone.
            uint uDetailCode = GetDetailCode(uErrorCode);

            // 0x6101F374 fails here because 0x6100021C + 0x1F is 0x6100023B, below the code.
            if ((uAPI_ERROR_HTTP_SERVER_ERROR_START <= uErrorCode) && (uErrorCode <= uAPI_ERROR_HTTP_SERVER_ERROR_START + uDetailCode))
            {//HTTPサーバーエラー系(0x6100021C+0～99)
                return "Protocol2_txt#36";
            }
            else if ((uAPI_ERROR_HTTP_CLIENT_ERROR_START <= uErrorCode) && (uErrorCode <= uAPI_ERROR_HTTP_CLIENT_ERROR_START + uDetailCode))
            {//HTTPクライアントエラー系(0x61000336+0～99)
                return "Protocol2_txt#37";
            }
            else if ((uAPI_ERROR_HTTP_REDIRECTION_START <= uErrorCode) && (uErrorCode <= uAPI_ERROR_HTTP_REDIRECTION_START + uDetailCode))
            {//HTTPリダイレクション系(0x61000257+0～99)
                return "Protocol2_txt#38";
            }
            else if ((uAPI_ERROR_SVR_NDS_COMMON_START <= uErrorCode) && (uErrorCode <= uAPI_ERROR_SVR_NDS_COMMON_START + uDetailCode))
            {//NDS共通エラー系(0x61000190+0～99)
                return "Protocol2_txt#39";
            }
            else if (uAPI_ERROR_REQUEST_PARAMETER_ERROR == uErrorCode)
            {//要求パラメータエラー(0x61000004)
                return "Protocol2_txt#40";
            }
            else if ((uAPI_ITS_TYPE_VER_UP_INFO == GetErrorType(uErrorCode))//バージョンアップ情報
                  || (uAPI_ITS_TYPE_ALQ_DL_INFO == GetErrorType(uErrorCode))//ALQダウンロード情報
                  || (uAPI_ITS_TYPE_GET_FILE_AND_DELETE_SDCARD == GetErrorType(uErrorCode))//探索・ダウンロード情報
                  || (uAPI_ITS_TYPE_UPDATE_PROGRAM == GetErrorType(uErrorCode))//アップデートプログラム情報
                  || (uAPI_ITS_TYPE_CHECK_SD_STAT == GetErrorType(uErrorCode))//SD状態チェック
                  || (uAPI_ITS_TYPE_CHECK_SD_INFO == GetErrorType(uErrorCode))//SD情報チェック
                  || (uAPI_ITS_TYPE_UPDATE_PROGRAM_NEW_MAP_DOWNLOAD == GetErrorType(uErrorCode))//新地図ダウンロード通知
                  || (uAPI_ITS_TYPE_VER_UP_PROBE_INFO_ALL == GetErrorType(uErrorCode))//統合アクティベーション
                  )
            {
                return GetProbeMessage(uErrorCode);
            }
            else if ((uAPI_ITS_TYPE_USER_ADD_DEL_INFO_SYNC == GetErrorType(uErrorCode))//ユーザ追加削除通知情報
                  || (uAPI_ITS_TYPE_USER_ADD_DEL_INFO_SYNC_2 == GetErrorType(uErrorCode))//ユーザ追加削除通知情報2
                  || (uAPI_ITS_TYPE_VER_UP_PROBE_INFO == GetErrorType(uErrorCode))//探索情報
                  || (uAPI_ITS_TYPE_VER_UP_PROBE_INFO_RES == GetErrorType(uErrorCode))//探索応答情報
                  || (uAPI_ITS_TYPE_ILL_CAR_QUESTION == GetErrorType(uErrorCode))//違反車査定
                  || (uAPI_ITS_TYPE_UPGRADED_INFO_AUTO_GET == GetErrorType(uErrorCode))//アップグレード情報
                  || (uAPI_ITS_TYPE_PROBE_OF_POST_USING_MAP == GetErrorType(uErrorCode))//使用地図メッシュ情報通知
                  || (uAPI_ITS_TYPE_DOWNLOAD_FAILURE_REPORT == GetErrorType(uErrorCode))//DL失敗レポート
                  || (uAPI_ITS_TYPE_PROBE_OF_POST_USING_MAP_AT_THE_SAME_TIME == GetErrorType(uErrorCode))//使用地図メッシュ情報同時通知
                  )
            {
                return GetProbeMessage(uErrorCode);
            }
            else if ((uAPI_ITS_TYPE_LOG_UPLOAD_REQ == GetErrorType(uErrorCode))//ログアップロード判定
                  || (uAPI_ITS_TYPE_LOG_UPLOAD_RES == GetErrorType(uErrorCode))//ログアップロード
                  )
            {
                return GetLogUploadMessage(uErrorCode);
            }
            else if ((uAPI_ITS_TYPE_AUTHENTICATION == GetErrorType(uErrorCode))//第3者認証用API
                  )
            {
                return GetUserAuthentMessage(uErrorCode);
            }
            else if ((uAPI_ITS_TYPE_WEATHER_BROAD == GetErrorType(uErrorCode))//Weather(リルート/URL取得/SmartAppStart)
                  || (uAPI_ITS_TYPE_CHECK_VER_UP == GetErrorType(uErrorCode))//WeatherInfChk(UPDJUDGE)
                  || (uAPI_ITS_TYPE_CHECK_VER_UP_READ_VER == GetErrorType(uErrorCode))//WeatherInfChk(ACTIVENC/ACTIVEMSG)
                  || (uAPI_ITT_TYPE_DATA_VER_MANAGE == GetErrorType(uErrorCode))//WeatherInfChk(LIBUPDATE/LIBUPDATE_V2)
                  || (uAPI_ITT_TYPE_GET_MESSAGE == GetErrorType(uErrorCode))//ルー定ダウンロード/ConfirmationSvr
                  || (uAPI_ITT_TYPE_GET_SERVICE_INFO == GetErrorType(uErrorCode))//ルー定ダウンロード/SmartAppStart
                  || (uAPI_ITS_TYPE_CHECK_VER_UP_READ_MAP == GetErrorType(uErrorCode))//UpdateCheck(ACTIVENC)
                  || (uAPI_ITS_TYPE_CHECK_VER_UP_REGI == GetErrorType(uErrorCode))//UpdateCheck(ACTIVEMSG)
                  || (uAPI_ITS_TYPE_DATA_VER_MANAGE == GetErrorType(uErrorCode))//UpdateCheck(LIBUPDATE_V2)
                  || (uAPI_ITS_TYPE_CHECK_VER_UP_DOWNLOAD == GetErrorType(uErrorCode))//UpdateCheck(ルー定ダウンロード)
                  || (uAPI_ITS_TYPE_CHECK_VER_UP_DOWNLOADED == GetErrorType(uErrorCode))//UpdateCheck(SmartAppConfirm)
                  || (uAPI_ITS_TYPE_UPDATE_PROGRAM_NEW_MAP_DOWNLOAD == GetErrorType(uErrorCode))//UpdateCheck(SmartAppStart)
                  || (uAPI_ITS_TYPE_GET_FILE_AND_DELETE_ALQINFO_SDCARD == GetErrorType(uErrorCode))//UpdateCheck(SmartAppEnd)
                  || (uAPI_ITS_TYPE_GET_FILE_AND_DELETE_RESTORE_SDCARD == GetErrorType(uErrorCode))//UpdateCheck(PKGOUT)
                  || (uAPI_ITS_TYPE_GET_FILE_AND_DELETE_ALQINFO2_SDCARD == GetErrorType(uErrorCode))//UpdateCheck(INFOGET)
                  || (uAPI_ITS_TYPE_GET_FILE_AND_DELETE_SDCARD_INDEFINITELY_COMPLETION_REPRODUCTION == GetErrorType(uErrorCode))//UpdateCheck(INFOREG)
                  )
            {
                return GetSmartloopMessage(uErrorCode);
            }
            else if (uAPI_ITS_TYPE_DATA_VER_MANAGE == GetErrorType(uErrorCode))//天気予報情報取得
            {
                return GetWeatherMessage(uErrorCode);
            }
            else if (IsITTCommonError(uErrorCode))//ITT共通エラー
            {
                switch (uErrorCode)
                {
                    // The switch covers the same 18 codes that IsITTCommonError accepts, so each
                    // accepted code returns here. Four of them share Protocol2_txt#46.
                    case 0x6101F374: return "Protocol2_txt#41";//契約中：FALSE：0x6101F374
                    case 0x6101F373: return "Protocol2_txt#42";//契約中状態異常：FALSE：0x6101F373
                    case 0x6101F372: return "Protocol2_txt#43";//ユーザ未登録：FALSE：0x6101F372
                    case 0x6101F371: return "Protocol2_txt#44";//認証関数エラー：FALSE：0x6101F371
                    case 0x6101F370: return "Protocol2_txt#45";//パケット未受信：FALSE：0x6101F370
                    case 0x6101F36F: return "Protocol2_txt#46";//受信データ不正：FALSE：0x6101F36F
                    case 0x6101F36E: return "Protocol2_txt#46";//受信サイズ不足：FALSE：0x6101F36E
                    case 0x6101F36D: return "Protocol2_txt#47";//受信サイズオーバー：FALSE：0x6101F36D
                    case 0x6101F36C: return "Protocol2_txt#46";//内部サイズ不足：FALSE：0x6101F36C
                    case 0x6101F36B: return "Protocol2_txt#46";//SSIDエラー：FALSE：0x6101F36B
                    case 0x6101F36A: return "Protocol2_txt#48";//POSTパラメータエラー：FALSE：0x6101F36A
                    case 0x6101F369: return "Protocol2_txt#49";//SSIDタイプエラー：FALSE：0x6101F369
                    case 0x6101F368: return "Protocol2_txt#55";//名義サーバ閲覧エラー：FALSE：0x6101F368
                    case 0x6101F367: return "Protocol2_txt#53";//HTTP通信エラー：FALSE：0x6101F367
                    case 0x6101F366: return "Protocol2_txt#54";//HTTP通信応答不正エラー：FALSE：0x6101F366
                    case 0x6101F365: return "Protocol2_txt#60";//未登録ユーザーエラー：FALSE：0x6101F365
                    case 0x6101F364: return "Protocol2_txt#61";//内部処理エラー：FALSE：0x6101F364
                    case 0x6101F363: return "Protocol2_txt#62";//バージョン取得エラー：FALSE：0x6101F363
                }
            }
            // Fallback for codes that no branch matched. An empty string comes only from the
            // per-API tables.
            return "Other_txt#05";
        }

        //NS共通API
        private static string GetVersionUPMessageID(uint uErrorCode)
        {//バージョンアップ情報API
            // Maps the listed version-up codes one by one. The case values skip 0x6100020A to
            // 0x6100020F and 0x6100021A to 0x6100021F, and those codes, like every other unlisted
            // code, give an empty string.
            switch (uErrorCode)
            {
                case 0x61000201: return "Protocol2_txt#01";
                case 0x61000202: return "Protocol2_txt#02";
                case 0x61000203: return "Protocol2_txt#03";
                case 0x61000204: return "Protocol2_txt#04";
                case 0x61000205: return "Protocol2_txt#05";
                case 0x61000206: return "Protocol2_txt#06";
                case 0x61000207: return "Protocol2_txt#07";
                case 0x61000208: return "Protocol2_txt#08";
                case 0x61000209: return "Protocol2_txt#09";
                case 0x61000210: return "Protocol2_txt#10";
                case 0x61000211: return "Protocol2_txt#11";
                case 0x61000212: return "Protocol2_txt#12";
                case 0x61000213: return "Protocol2_txt#13";
                case 0x61000214: return "Protocol2_txt#14";
                case 0x61000215: return "Protocol2_txt#15";
                case 0x61000216: return "Protocol2_txt#16";
                case 0x61000217: return "Protocol2_txt#17";
                case 0x61000218: return "Protocol2_txt#18";
                case 0x61000219: return "Protocol2_txt#19";
                case 0x61000220: return "Protocol2_txt#20";
                case 0x61000221: return "Protocol2_txt#21";
                case 0x61000222: return "Protocol2_txt#22";
                case 0x61000223: return "Protocol2_txt#23";
                default: return "";
            }
        }

        /// <summary>
        /// 0x61000219 also appears in GetVersionUPMessageID, and 0x61000270 appears in the
        /// smartloop and user-authentication tables. The branch that picks the table decides which
        /// ID such a code gets.
        /// </summary>
        private static string GetProbeMessage(uint uErrorCode)
        {//探索情報API
            switch (uErrorCode)
            {
                case 0x61000219: return "Protocol2_txt#97";
                case 0x61000260: return "Protocol2_txt#98";
                case 0x61010004: return "Protocol2_txt#99";
                case 0x61000270: return "Protocol2_txt#100";
                default: return "";
            }
        }

        /// <summary>
        /// Two codes only; anything else gives an empty string.
        /// </summary>
        private static string GetLogUploadMessage(uint uErrorCode)
        {//ログアップロードAPI
            switch (uErrorCode)
            {
                case 0x61000266: return "Protocol2_txt#150";
                case 0x61000267: return "Protocol2_txt#151";
                default: return "";
            }
        }

        /// <summary>
        /// 0x61000224 returns the same Other_txt#05 ID that GetErrorMessageID uses as its default.
        /// Unlisted codes give an empty string.
        /// </summary>
        private static string GetSmartloopMessage(uint uErrorCode)
        {//Smartloop API
            switch (uErrorCode)
            {
                case 0x61000224: return "Other_txt#05";
                case 0x61000225: return "Protocol2_txt#65";
                case 0x61000226: return "Protocol2_txt#66";
                case 0x61000227: return "Protocol2_txt#67";
                case 0x61000228: return "Protocol2_txt#68";
                case 0x61000229: return "Protocol2_txt#69";
                case 0x61000230: return "Protocol2_txt#70";
                case 0x61000231: return "Protocol2_txt#71";
                case 0x61000232: return "Protocol2_txt#72";
                case 0x61000233: return "Protocol2_txt#73";
                case 0x61000234: return "Protocol2_txt#74";
                case 0x61000235: return "Protocol2_txt#75";
                case 0x61000236: return "Protocol2_txt#76";
                case 0x61000237: return "Protocol2_txt#77";
                case 0x61000238: return "Protocol2_txt#78";
                case 0x61000239: return "Protocol2_txt#79";
                case 0x61000240: return "Protocol2_txt#80";
                case 0x61000241: return "Protocol2_txt#81";
                case 0x61000242: return "Protocol2_txt#82";
                case 0x61000243: return "Protocol2_txt#83";
                case 0x61000244: return "Protocol2_txt#84";
                case 0x61000245: return "Protocol2_txt#85";
                case 0x61000246: return "Protocol2_txt#86";
                case 0x61000247: return "Protocol2_txt#87";
                case 0x61000270: return "Protocol2_txt#88";
                default: return "";
            }
        }

        /// <summary>
        /// Its two codes map to the same IDs that GetMessageByDetailCode gives for them.
        /// </summary>
        private static string GetWeatherMessage(uint uErrorCode)
        {//Weather API
            switch (uErrorCode)
            {
                case 0x61000248: return "Protocol2_txt#95";
                case 0x61000249: return "Protocol2_txt#96";
                default: return "";
            }
        }

        /// <summary>
        /// Four consecutive codes, plus 0x61000270, which gets Protocol2_txt#125 in this table.
        /// </summary>
        private static string GetUserAuthentMessage(uint uErrorCode)
        {//ユーザ認証API
            switch (uErrorCode)
            {
                case 0x61000262: return "Protocol2_txt#121";
                case 0x61000263: return "Protocol2_txt#122";
                case 0x61000264: return "Protocol2_txt#123";
                case 0x61000265: return "Protocol2_txt#124";
                case 0x61000270: return "Protocol2_txt#125";
                default: return "";
            }
        }

        /// <summary>
        /// Looks up the codes 0x61000248 to 0x61000256 by full value through named constants. Every
        /// other code gives an empty string.
        /// </summary>
        private static string GetMessageByDetailCode(uint uErrorCode)
        {
            const uint uAPI_ERROR_WEATHER_BROAD = 0x61000248;
            const uint uAPI_ERROR_ACT_MESSAGE = 0x61000249;
            const uint uAPI_ERROR_ALQ_INFORMATION = 0x61000250;
            const uint uAPI_ERROR_OPERATION_INFORMATION = 0x61000251;
            const uint uAPI_ERROR_GET_LIB_VERSION = 0x61000252;
            const uint uAPI_ERROR_REPLY_ALQ_INFORMATION = 0x61000253;
            const uint uAPI_ERROR_REPLY_OPERATION_INFORMATION = 0x61000254;
            const uint uAPI_ERROR_PLATFORM_VERSION = 0x61000255;
            const uint uAPI_ERROR_SMART_UPDATE_CHECK = 0x61000256;
            switch (uErrorCode)
            {
                case uAPI_ERROR_WEATHER_BROAD: return "Protocol2_txt#95";
                case uAPI_ERROR_ACT_MESSAGE: return "Protocol2_txt#96";
                case uAPI_ERROR_ALQ_INFORMATION: return "Protocol2_txt#132";
                case uAPI_ERROR_OPERATION_INFORMATION: return "Protocol2_txt#133";
                case uAPI_ERROR_GET_LIB_VERSION: return "Protocol2_txt#134";
                case uAPI_ERROR_REPLY_ALQ_INFORMATION: return "Protocol2_txt#135";
                case uAPI_ERROR_REPLY_OPERATION_INFORMATION: return "Protocol2_txt#136";
                case uAPI_ERROR_PLATFORM_VERSION: return "Protocol2_txt#137";
                case uAPI_ERROR_SMART_UPDATE_CHECK: return "Protocol2_txt#138";
                default: return "";
            }
        }

        /// <summary>
        /// Accepts exactly the 18 contiguous codes from 0x6101F363 to 0x6101F374.
        /// </summary>
        private static bool IsITTCommonError(uint uErrorCode)
        {
            switch (uErrorCode)
            {
                case 0x6101F374:
                case 0x6101F373:
                case 0x6101F372:
                case 0x6101F371:
                case 0x6101F370:
                case 0x6101F369:
                case 0x6101F368:
                case 0x6101F367:
                case 0x6101F366:
                case 0x6101F365:
                case 0x6101F364:
                case 0x6101F363:
                case 0x6101F36F:
                case 0x6101F36E:
                case 0x6101F36D:
                case 0x6101F36C:
                case 0x6101F36B:
                case 0x6101F36A:
                    return true;

                default:
                    return false;

            }
        }

        private static uint GetErrorType(uint uErrorCode)
        {
            const uint uErrorTypeMask = 0x00000fff;

            // Keeps the low 12 bits: 0x61000266 gives 0x266.
            return (uErrorCode & uErrorTypeMask);

        }

        private static uint GetErrorFunction(uint uErrorCode)
        {
            const uint uErrorFuncMask = 0x00fff000;
            const uint uErrorFuncShiftBitCnt = 12;
            // Takes bits 12 to 23, which include the detail code's bits: 0x6101F374 gives 0x01F.
            return ((uErrorCode & uErrorFuncMask) >> (int)uErrorFuncShiftBitCnt);
        }

        private static uint GetIFType(uint uErrorCode)
        {
            const uint uIfTypeMask = 0xff000000;
            const uint uIfTypeShiftBitCnt = 24;
            // Takes the top byte: 0x6101F374 gives 0x61.
            return ((uErrorCode & uIfTypeMask) >> (int)uIfTypeShiftBitCnt);
        }

        private static uint GetDetailCode(uint uErrorCode)
        {
            const uint uDetailCodeMask = 0x000ff000;
            const uint uDetailCodeShiftBitCnt = 12;
            // Takes bits 12 to 19: 0x6101F374 gives 0x1F. GetErrorMessageID uses this as the width
            // of each code range.
            return ((uErrorCode & uDetailCodeMask) >> (int)uDetailCodeShiftBitCnt);
        }

    }
}
