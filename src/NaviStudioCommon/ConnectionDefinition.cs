/*
 * Names the request sites, URL parameters and POST content types used to build server requests,
 * and percent-encodes parameter values; the members of each enum number from 0 in declaration
 * order, so inserting one shifts every later value.
 */
using System;

namespace NaviStudioCommon
{
    // 接続先サイト一覧(PostParm/<小文字の名前>.txt に対応)
    public enum SITE_LIST
    {
        smartloop,
        smartloophttps,
        userauth,
        userauthhttps,
        logupload,
        logcheck,
        userregisterhttps,
        thresholdinfo,
        speedofline,
        oneotpassword,
        group,
        groupstatus,
        leavegroup,
        download,
        downloadcomp,
        reservestatus,
        imfget,
        imfget2,
        logincheck,
        logupload_multipart
    }

    // URLパラメータ一覧
    public enum URI_PARAM
    {
        CC_KIND,
        CC_KIND_DETAIL,
        CC_ID8,
        YEAR,
        NATION,
        SPEED,
        DATA_VER,
        FUNC_CODE,
        MAP_VER,
        VICS,
        MAP_YEAR,
        RANGE,
        CC_ID,
        MAP_VER_SHARP,
        MAP_VER_COLON,
        CCID_DISPLAY,
        NICK_NAME,
        PASSWORD,
        OTP,
        USER_AGENT,
        RESULT,
        TARGET_POINT,
        BASE_POINT,
        INI_FILE_PATH
    }

    // POST の Content-Type 区分
    public enum ContentType
    {
        NAVI,
        NAVI_VICS,
        ALQ,
        MULTIPART_FORMDATA
    }

    // パラメータ値のURLエンコード
    public static class WebEncode
    {
        /// <summary>
        /// UTF-8 percent-encoding, e.g. "太郎 A" -&gt; "%E5%A4%AA%E9%83%8E%20A".
        /// </summary>
        public static string Encode(string strValue)
        {
            // A space becomes %20 and not +, which the login test expects as PASSWORD=p%20w; a
            // null value throws ArgumentNullException.
            return Uri.EscapeDataString(strValue);
        }
    }
}
