namespace NaviStudioCommon
{
    /// <summary>
    /// PairingInfo格納用クラス
    /// </summary>
    public class PairingInfo
    {
        /// <summary>
        /// 経度
        /// </summary>
        public uint uiLongitude;
        /// <summary>
        /// 緯度
        /// </summary>
        public uint uiLatitude;
        /// <summary>
        /// マップバージョン
        /// </summary>
        public uint uiMapVersion;
        /// <summary>
        /// VICS年度
        /// </summary>
        public uint uiVICSYear;
        /// <summary>
        /// コアビットファイルの情報
        /// </summary>
        public string strUserAgent;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PairingInfo()
        {
            // Every field starts at zero or empty. SetNaviInfo fills the four numbers but leaves
            // strUserAgent at this empty value.
            uiLongitude = 0;
            uiLatitude = 0;
            uiMapVersion = 0;
            uiVICSYear = 0;
            strUserAgent = "";
        }
    }
}
