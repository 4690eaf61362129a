/*
 * Wraps a native device-file reader. The constructor asks the DLL to read the device file on the
 * given drive and stores the result in IsRead. The other methods pass a device info ID or a buffer
 * to the matching DLL export and return its answer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NaviStudioCommon
{
    public class ExDeviceFile
    {
        private bool _isRead;
        public bool IsRead
        {
            get { return _isRead; }
        }

        public ExDeviceFile(char cDrive)
        {
            _isRead = ReadExDeviceFile(cDrive);
        }

        [DllImport("NaviStudioDLL.dll")]
        private static extern bool ReadExDeviceFile(char cDrive);

        [DllImport("NaviStudioDLL.dll")]
        private static extern UInt32 GetVersioninfo(UInt32 deviceInfoID);

        [DllImport("NaviStudioDLL.dll")]
        private static extern UInt16 GetExYear(UInt32 deviceInfoID);

        [DllImport("NaviStudioDLL.dll")]
        private static extern bool GetExDeviceNo(StringBuilder sDeviceNO);

        public UInt32 GetVersion(UInt32 deviceInfoID)
        {
            return GetVersioninfo(deviceInfoID);
        }

        public UInt16 GetYear(UInt32 deviceInfoID)
        {
            return GetExYear(deviceInfoID);
        }

        public string GetExDeviceNo()
        {
            // The builder goes to native code with its default capacity. When the export returns
            // false, the method gives an empty string instead of whatever the buffer holds.
            StringBuilder sbdeviceNo = new StringBuilder();

            if (GetExDeviceNo(sbdeviceNo) == true)
            {
                return sbdeviceNo.ToString();
            }
            return "";
        }
    }
}
