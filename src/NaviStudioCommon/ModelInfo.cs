using System.Windows;

namespace NaviStudioCommon
{
    /// <summary>
    /// ModelInfo情報格納クラス
    /// </summary>
    public class ModelInfo
    {
        /// <summary>
        /// serial_key
        /// </summary>
        public string serial_key;
        /// <summary>
        /// device_name
        /// </summary>
        public string device_name;
        /// <summary>
        /// nickname
        /// </summary>
        public string nickname;
        /// <summary>
        /// aplcode
        /// </summary>
        public short aplcode;
    }
}
