using System;

namespace NaviStudioCommon
{
    /// <summary>
    /// ダウンロードリスト取得クラス
    /// </summary>
    public class DownloadListParam
    {
        /// <summary>
        /// Each version field here has a matching download instruction field below, one pair per
        /// data kind; note that _NaviVer pairs with _NaviaplStatus.
        /// </summary>
        private UInt32 _MapVer;		//更新データの地図バージョン
        private UInt32 _SearchVer;	//更新データの検索バージョン
        private UInt32 _NaviVer;	//更新データの情報バージョン
        private UInt32 _OrbisVer;	//更新データの軌道バージョン
        private UInt32 _ScouteVer;	//更新データのStealthバージョン
        private UInt32 _HudmapVer;	//更新データのHUD用地図バージョン
        private UInt32 _HudaplVer;	//更新データのHUDアプリケーションバージョン
        /// <summary>
        /// Unlike the 32-bit version fields, the year is held in 16 bits.
        /// </summary>
        private UInt16 _Year;		//最新地図年
        private string _HudMacAddress; //HUDのMacAddress
        private byte _CC_KIND;		//データ種別
        private byte _CC_KIND_DETAIL;	//データ詳細種別
        private UInt32 _Nation;		//仕向け

        /// <summary>
        /// ダウンロード指示
        /// </summary>
        private UInt32 _MapStatus;
        /// <summary>
        /// ダウンロード指示
        /// </summary>
        private UInt32 _SearchStatus;
        /// <summary>
        /// ダウンロード指示
        /// </summary>
        private UInt32 _NaviaplStatus;
        /// <summary>
        /// ダウンロード指示
        /// </summary>
        private UInt32 _OrbisStatus;
        /// <summary>
        /// ダウンロード指示
        /// </summary>
        private UInt32 _ScouteStatus;
        /// <summary>
        /// ダウンロード指示
        /// </summary>
        private UInt32 _HudmapStatus;
        /// <summary>
        /// ダウンロード指示
        /// </summary>
        private UInt32 _HudaplStatus;

        /// <summary>
        /// データ種別
        /// </summary>
        public byte byCC_KIND
        {
            get { return _CC_KIND; }
            set { _CC_KIND = value; }
        }
        /// <summary>
        /// データ詳細種別
        /// </summary>
        public byte byCC_KIND_DETAIL
        {
            get { return _CC_KIND_DETAIL; }
            set { _CC_KIND_DETAIL = value; }
        }
        /// <summary>
        /// 更新データの地図バージョン
        /// </summary>
        public UInt32 unMapVer
        {
            get { return _MapVer; }
            set { _MapVer = value; }
        }
        /// <summary>
        /// 仕向け
        /// </summary>
        public UInt32 unNation
        {
            get { return _Nation; }
            set { _Nation = value; }
        }
    }
}
