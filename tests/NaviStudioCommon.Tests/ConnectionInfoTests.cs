/*
 * Checks the request text that NaviStudioConnectionInfo builds: each test sets values through a
 * Set... method, builds one request with CreatePostData or CreatePostDataMultipart and looks for
 * header lines and key=value pairs in it. The Query helper keeps only the text after the first
 * '?', which is what Content-length counts. Values are expected UTF-8 percent-encoded, invalid
 * numbers as 0, and device numbers padded or kept according to their length.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace NaviStudioCommon.Tests
{
    // NaviStudioConnectionInfo is one instance per process that keeps every value set, so its
    // tests stay in this one class and look only for the parts they set.
    public class ConnectionInfoTests
    {
        private static string Query(string strPostData)
        {
            // With no '?' IndexOf gives -1, and the whole string is returned.
            return strPostData.Substring(strPostData.IndexOf('?') + 1);
        }

        [Fact]
        public void LogInRequestHasHeaderAndEncodedParameters()
        {
            NaviStudioConnectionInfo info = NaviStudioConnectionInfo.Instance();
            // The nick name is non-ASCII and the password holds a space, so both exercise the
            // encoding.
            Assert.True(info.SetLogInParameter("太郎", "p w", 0x12345678, "0012345"));

            string strPostData = info.CreatePostData(SITE_LIST.logincheck);

            Assert.StartsWith("POST http://localhost/logincheck HTTP/1.1\r\naccept:\r\nHost:localhost\r\nConnection:Keep-Alive\r\n" +
                "Content-Type:application/x-www-form-urlencoded\r\n", strPostData);
            string strQuery = Query(strPostData);
            // Only the text after '?' is counted: a query of 120 characters must appear as
            // Content-length:120.
            Assert.Contains("\r\nContent-length:" + strQuery.Length + "\r\n\r\nhttp://localhost/logincheck?", strPostData);
            // The nick name is sent twice, as NICK_NAME and as VARIABLE, in the same encoding.
            Assert.Contains("&VARIABLE=%E5%A4%AA%E9%83%8E", strQuery);
            Assert.Contains("NICK_NAME=%E5%A4%AA%E9%83%8E&", strQuery);
            Assert.Contains("PASSWORD=p%20w&", strQuery);
            // The expected CC_ID matches the upper 16 bits of 0x12345678 written as eight hex
            // digits, 00001234; in the multipart test 0x00010000 gives 00000001 the same way.
            Assert.Contains("CC_ID=00001234&", strQuery);
            Assert.Contains("CCID_DISPLAY=0012345&", strQuery);
            // The next request sends none of the login values.
            string strNext = info.CreatePostData(SITE_LIST.userauthhttps);
            // An https site gets an https URL in the request line, while Host stays localhost.
            Assert.StartsWith("POST https://localhost/userauthhttps HTTP/1.1\r\naccept:\r\nHost:localhost\r\n", strNext);
            Assert.DoesNotContain("PASSWORD=", strNext);
        }

        [Fact]
        public void MultipartRequestAppendsUploadFile()
        {
            NaviStudioConnectionInfo info = NaviStudioConnectionInfo.Instance();
            info.SetLogUploadParameter("0012345", 0x00010000, "upload.bin");
            // The file is written after the parameters are set, so it only has to exist when the
            // request is built.
            File.WriteAllBytes("upload.bin", new byte[] { 1, 2, 3 });
            try
            {
                byte[] upload = info.CreatePostDataMultipart(SITE_LIST.logupload_multipart);

                // The last three bytes are the file's contents, so only the bytes before them are
                // decoded as ASCII text.
                string strText = Encoding.ASCII.GetString(upload, 0, upload.Length - 3);
                Assert.StartsWith("POST http://localhost/logupload_multipart HTTP/1.1\r\n", strText);
                Assert.Contains("Content-Type:multipart/form-data, boundary=NvStdLog\r\n", strText);
                // Unlike the login request, the length here adds the three file bytes to the text
                // after '?'.
                Assert.Contains("Content-length:" + (Query(strText).Length + 3) + "\r\n", strText);
                Assert.Contains("CC_ID=00000001&", strText);
                Assert.Equal(new byte[] { 1, 2, 3 }, new[] { upload[upload.Length - 3], upload[upload.Length - 2], upload[upload.Length - 1] });
            }
            finally
            {
                File.Delete("upload.bin");
            }
        }

        [Fact]
        public void DeviceNumberIsPaddedOnlyWhenSevenCharacters()
        {
            NaviStudioConnectionInfo info = NaviStudioConnectionInfo.Instance();
            List<CompleteNotifyData> lstNotifyData = new List<CompleteNotifyData> { new CompleteNotifyData(), new CompleteNotifyData() };

            // "12345" has five characters and is sent as DEFAULT instead of as itself.
            info.SetReserveParameter("UA", "12345", 1, 2, 2013);
            Assert.Contains("CCID_DISPLAY=DEFAULT&", info.CreatePostData(SITE_LIST.reservestatus));
            // A seven-character value with a letter throws here, yet SetDownloadEndParameter below
            // sends the same value as seven zeros.
            Assert.Throws<System.FormatException>(() => info.SetReserveParameter("UA", "12a4567", 1, 2, 2013));

            info.SetDownloadEndParameter(0, "12a4567", lstNotifyData);
            Assert.Contains("CCID_DISPLAY=0000000&", info.CreatePostData(SITE_LIST.downloadcomp));

            info.SetDownloadListParameter(0, "12", new DownloadListParam());
            // A two-character number is sent unchanged, with no padding.
            Assert.Contains("CCID_DISPLAY=12&", info.CreatePostData(SITE_LIST.download));
        }

        [Fact]
        public void DownloadRequestsSendTheDataKindsAndMapVersion()
        {
            NaviStudioConnectionInfo info = NaviStudioConnectionInfo.Instance();
            CompleteNotifyData cNotifyData = new CompleteNotifyData();
            cNotifyData.byDataKind = 3;
            cNotifyData.byDataKindDetail = 4;
            cNotifyData.unMapVer = 7;

            // Only the first of the two records carries values; the second keeps its defaults.
            info.SetDownloadEndParameter(0, "0012345", new List<CompleteNotifyData> { cNotifyData, new CompleteNotifyData() });
            string strQuery = Query(info.CreatePostData(SITE_LIST.downloadcomp));
            // The expected text is the value, the parameter name and the value again: the kind 3
            // gives 3CC_KIND3.
            Assert.Contains("CC_KIND=3CC_KIND3&", strQuery);
            Assert.Contains("CC_KIND_DETAIL=4CC_KIND_DETAIL4&", strQuery);
            Assert.Contains("MAP_VER=7&", strQuery);

            DownloadListParam cDLParam = new DownloadListParam();
            cDLParam.byCC_KIND = 5;
            cDLParam.byCC_KIND_DETAIL = 6;
            cDLParam.unMapVer = 0x0A0B0C00;
            cDLParam.unNation = 81;
            info.SetDownloadListParameter(0, "0012345", cDLParam);
            strQuery = Query(info.CreatePostData(SITE_LIST.download));
            Assert.Contains("CC_KIND=5&", strQuery);
            Assert.Contains("CC_KIND_DETAIL=6&", strQuery);
            // MAP_VER takes only the top byte of 0x0A0B0C00, which is 0x0A, or 10, while the
            // completion request above sent 7 as 7.
            Assert.Contains("MAP_VER=10&", strQuery);
            Assert.Contains("NATION=81&", strQuery);
        }

        [Fact]
        public void InvalidValuesAreSentAsZero()
        {
            NaviStudioConnectionInfo info = NaviStudioConnectionInfo.Instance();

            info.SetSpeedURLParameter(0xFFFFFFFF);
            info.SetSmartloopParameter("C1", "OTP", 1, 2, "T", "B", 2013, "-1");
            string strQuery = Query(info.CreatePostData(SITE_LIST.smartloop));

            // The speed 0xFFFFFFFF comes out as 0.
            Assert.Contains("SPEED=0&", strQuery);
            Assert.Contains("RANGE=0&", strQuery);
            // RANGE is expected as 0, while T, given as the target point, passes through
            // unchanged.
            Assert.Contains("TARGET_POINT=T&", strQuery);
        }
    }
}
