/*
 * Tells whether a drive letter names a removable volume formatted as exFAT, using the Win32
 * drive-type and volume-information calls. GetVolumeInfo appends the file system name to the
 * caller's builder. When the call fails, it keeps the Win32 error in LastError, which callers may
 * also set or reset.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace NaviStudioCommon
{
    public static class SDRecognizer
    {
        #region Import
        [DllImport("kernel32.dll")]
        private static extern uint GetDriveType(string sRootPathName);

        [DllImport("kernel32.dll")]
        private static extern bool GetVolumeInformation(string sRootPathName, StringBuilder sVolumeNameBuffer, uint unVolumeNameSize,
            IntPtr uVolumeSerialNumber, uint uMaximumComponentLength, ref uint uFileSystemFlags, StringBuilder sFileSystemNameBuffer,
            uint uFileSystemNameSize);
        #endregion

        #region Const
        /// <summary>
        /// The file system name buffer size is passed as MaxPath + 1, that is 256 characters.
        /// </summary>
        private const int MaxPath = 255;
        public const string SDTYPE_EXFAT = "exFAT";
        private const int DRIVE_REMOVABLE = 2;
        #endregion

        #region Static メソッド

        // SDカードが存在しない場合は GetVolumeInformationがfalseを返却
        // SDカードに 書き込み禁止が設定されている場合は、
        // 直前にファイルを取り外していても GetVolumeInformationがtrueを返すので、これをうまく使えば、書き込み禁止を判別できるかも
        // 参考：http://forums11.itrc.hp.com/service/forums/questionanswer.do?threadId=1024559

        [DllImport("kernel32")]
        private static extern uint GetLastError();

        static uint _uLastError;
        //SDRecognizerはこっちからならいじってもいいよ
        public static uint LastError
        {
            get { return _uLastError; }
            set { _uLastError = value; }
        }
        #endregion
        #region メソッド

        public static bool IsSDXC(string strDrive)
        {
            uint uDriveType = 0;
            StringBuilder sFileSystemName = new StringBuilder();
            string sRootPathName;

            bool bRet = false;

            // strDrive is a bare letter, so "E" becomes the root path "E:\".
            sRootPathName = strDrive + ":\\";

            //デバイスタイプの取得
            uDriveType = GetDriveType(sRootPathName);

            // Only DRIVE_REMOVABLE (2) drives are examined. Fixed, network and other drive types
            // return false without reading the volume.
            if (uDriveType == DRIVE_REMOVABLE)
            {
                if (GetVolumeInfo(strDrive, sFileSystemName) == true)
                {
                    // The comparison is exact and case-sensitive, so only "exFAT" counts. A FAT32
                    // or NTFS card returns false.
                    if (sFileSystemName.ToString() == SDTYPE_EXFAT)
                    {
                        bRet = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return bRet;
        }

        public static bool GetVolumeInfo(string strDrive, StringBuilder sFileSystem)
        {
            uint uFileSystemFlags = 0;
            StringBuilder sFileSystemName = new StringBuilder();
            string sRootPathName;

            sRootPathName = strDrive + ":\\";

            // The "for_test" name pre-fills "exFAT", but GetVolumeInformation still runs
            // afterwards and its result is what the method returns.
            if (strDrive == "for_test")
            {
                // テスト
                sFileSystem.Append(SDTYPE_EXFAT);
            }
            bool BRET = GetVolumeInformation(sRootPathName,null, 0,
                IntPtr.Zero, 0, ref uFileSystemFlags, sFileSystemName, MaxPath + 1);
            if (true == BRET)
            {
                sFileSystem.Append(sFileSystemName.ToString());
            }
            else
            {
                // LastError keeps the code from the most recent failure; a later success does not
                // reset it.
                _uLastError = GetLastError();
            }
            return BRET;
        }

        #endregion
    }
}
