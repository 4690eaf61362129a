using System.Collections;

namespace NaviStudioCommon
{
    /// <summary>
    /// ユーザ情報格納クラス
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 機器番号の個数
        /// </summary>
        public int iDeviceNoCount;
        /// <summary>
        /// 現在有効な機器番号
        /// </summary>
        public int iActiveDeviceNo;
        /// <summary>
        /// 機器番号
        /// </summary>
        public ArrayList strDeviceNo;
        /// <summary>
        /// データパス
        /// </summary>
        public string strDataPath;
        /// <summary>
        /// 愛称
        /// </summary>
        public string strNickName;
        /// <summary>
        /// UserAgent
        /// </summary>
        public string strUserAgent;
        /// <summary>
        /// シリアルナンバー
        /// </summary>
        public string strSerial_key;
        /// <summary>
        /// デバイス名称
        /// </summary>
        public string strdevice_name;
        /// <summary>
        /// アプリケーションコード
        /// </summary>
        public uint uiaplcode;
        /// <summary>
        /// login中？
        /// </summary>
        public bool isLoginUser;
        /// <summary>
        /// SIMカードのCCID
        /// </summary>
        public uint uiCCID;
        /// <summary>
        /// ユーザーが指定した都道府県コード
        /// </summary>
        public uint uiLongitude;
        /// <summary>
        /// ユーザーが指定した市町村コード
        /// </summary>
        public uint uiLatitude;
        /// <summary>
        /// 端末に格納されている地図のバージョン
        /// </summary>
        public uint uiMapVersion;
        /// <summary>
        /// 端末に格納されているVICSデータの年度
        /// </summary>
        public uint uiMapYear;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserInfo()
        {
            // Strings start empty, not null, because UserInfoManager calls strNickName.Equals on
            // stored entries and writes each field straight into the user file.
            iDeviceNoCount = 0;
            iActiveDeviceNo = 0;
            // Starts as an empty list so device numbers can be added at once. iActiveDeviceNo is
            // an index into this list and must stay below its Count.
            strDeviceNo = new ArrayList();
            strNickName = "";
            strUserAgent = "";
            strDataPath = "";
            strSerial_key = "";
            strdevice_name = "";
            uiaplcode = 0;
            isLoginUser = false;
            uiCCID = 0;
            // Zero is the value SetNaviInfo copies into PairingInfo when no pairing data was
            // stored.
            uiLongitude = 0;
            uiLatitude = 0;
            uiMapVersion = 0;
            uiMapYear = 0;
        }
    }
}
