/*
 * Gathers constants that the program's processes share: HTTP content types and multipart pieces,
 * timeouts, window message numbers, data and device IDs, update status codes, file and folder
 * names, and INI keys. It holds no logic. A few members are static fields rather than constants,
 * so they can be reassigned at run time, and values derived from them are fixed when the class is
 * first initialized.
 */
using System;
using System.Windows;

namespace NaviStudioCommon
{
	/// <summary>
	/// 静的な共通変数を定義するクラス
	/// </summary>
    public static class StaticCommon
    {
		// Content-Type定義
		public const string ContentType_Text_Plain = "text/plain";
		public const string ContentType_Http11Post = "application/x-www-form-urlencoded";
		public const string ContentType_MultiPart = "multipart/form-data";
		public const string ContentType_ProbePost  = "application/octet-stream";
        /// <summary>
        /// ContentType_MultiPart + HEADER_SEPARATE + BOUNDARY_HEADER + BOUNDARY_DEFINE gives
        /// multipart/form-data;boundary=NaviStudioBoundary. That is the boundary on which BOUNDARY
        /// and CLOSEBOUNDARY below are built.
        /// </summary>
        public const string HEADER_SEPARATE = ";";
		public const string BOUNDARY_HEADER = "boundary=";

		// ファイルコピー時などのバッファサイズ
		public const int WriteBufferLen = 1024;

        // ウィンドウの不透明度
        public static System.Nullable<double> WINDOWOPACITY_BEGIN = null;
        /// <summary>
        /// Both stay null until assigned at run time. Because they are nullable, readers must check
        /// HasValue before using them.
        /// </summary>
        public static System.Nullable<double> WINDOWOPACITY_END = null;

        // デフォルトタイムアウト3分
        public const int TimeOutDefault = 180000;	

		// タイムアウト60秒
		public const int TimeOut_1Min = 60000;	
	
		// 進行状況プログレスバー用定数
		public const byte ProgressType_Upload   = 1;
		public const byte ProgressType_Download = 2;

		// ネット接続確認レスポンス正常時のレスポンス文字列
		public const string ResponseNoError = "OK";

		// ユーザー設定内のダウンロードパラメタリスト 
		public const int DownloadParamListUndefined = 3;			// 未定義の場合

        // NaviStudio5に関わるメッセージ
        /// <summary>
        /// These values travel between processes as window messages, so sender and receiver must
        /// use the same numbers. 0x0010 is the standard Windows WM_CLOSE.
        /// </summary>
        public const Int32 WM_NAVISTUDIO5_WM_CLOSE = 0x0010;
        /// <summary>
        /// The values 0x027d to 0x0280 are consecutive, as are 0x0681 to 0x0683. A new message
        /// needs a number that no other entry here uses, in every process that sends or receives
        /// it.
        /// </summary>
        public const Int32 WM_NAVISTUDIO5_DEVICECHANGE = 0x027d;
        public const Int32 WM_NAVISTUDIO5_DEVICECHANGE_LC = 0x027e;
        public const Int32 WM_NAVISTUDIO5_USERCHANGE = 0x027f;
        public const Int32 WM_NAVISTUDIO5_AUTODOWNLOAD = 0x0280;
        public const Int32 WM_NAVISTUDIO5_MENUENABLE = 0x0681;
        public const Int32 WM_NAVISTUDIO5_SMARTLOOP = 0x0682;
        public const Int32 WM_NAVISTUDIO5_WEATHER = 0x0683;
        public const Int32 WM_NAVISTUDIO5_INSTALLPROGRESS = 0x0380;
        public const Int32 WM_NAVISTUDIO5_VERSIONUPDOWNLOADEND = 0x0381;
        public const Int32 WM_NAVISTUDIO5_INSTALLSTART = 0x0501;

        // immidiate mode
        // HTTPのメソッド
        public const string PostMethod = "POST";
        public const string GetMethod = "GET";

        // immidiate mode
        // 引数型
        public const uint PARAM_ARG_TYPE_UINT = 0;
        /// <summary>
        /// The codes run 0 to 3, then 5 and 6; no type here uses 4.
        /// </summary>
        public const uint PARAM_ARG_TYPE_ULONGLONG = 1;
        public const uint PARAM_ARG_TYPE_STRING = 2;
        public const uint PARAM_ARG_TYPE_BYTE = 3;
        public const uint PARAM_ARG_TYPE_DATETIME = 5;
        public const uint PARAM_ARG_TYPE_MAPVER = 6;

        // immidiate mode
        public const int ParamSizeVariableString = -1;

        // 接続情報ファイル名
        public const string ConnectionFileName = "Connection.info";

        // オリジナルドライブ無効文字
        public const char NoSDActive = '\0';

		// エクスポートDLLのファイル名
		public const String NaviStudioDLL = @"NaviStudioDLL.dll";

		// Kernel32
		public const String Kernel32 = "kernel32";

        // User32定義
        public const String User32Dll = "User32.dll";
        /// <summary>
        /// Kernel32 and Kernel32Dll name the same library, because Windows appends .dll when a
        /// library name has no extension.
        /// </summary>
        public const String Kernel32Dll = "kernel32.dll";

        // 未定義のデバイス情報ID
		public const UInt32 DDEVICE_INFO_ID_UNDEFINED = UInt32.MaxValue;
        /// <summary>
        /// The 16-bit variant exists because 65535 widened to uint does not equal UInt32.MaxValue
        /// (4294967295). An undefined ID must therefore be compared with the constant of its own
        /// width.
        /// </summary>
        public const UInt16 DDEVICE_INFO_ID_UNDEFINED_USHORT = UInt16.MaxValue;

        //旧地図DLデータID
        public const UInt32 DATAID_MAP_SEARCH_ALL = 0x30010001; // 地図 + 検索
        public const UInt32 DATAID_ORBIDLIVE = 0x20000003; // 地図ライブ情報
        public const UInt32 DATAID_SEARCH_TOPIC = 0x30010002; // 検索
        public const UInt32 DATAID_MAP_OPENROAD = 0x30020001; // オープンロード(地図 + 検索)
        public const UInt32 DATAID_PROGRAM = 0x10000001; // プログラム
        
        // プログラムのDEVICE_INFO_ID
        /// <summary>
        /// Has the same value as DATAID_PROGRAM, but the two name different kinds of ID.
        /// </summary>
        public const uint DEVICE_INFO_ID_CSPROGRAM = 0x10000001;  // CS本体
        public const uint DEVICE_INFO_ID_HUDROGRAM = 0x20000001;  // HUD本体
        public const uint DEVICE_INFO_ID_HUDMAP    = 0x20000002;  // HUD地図

		// ACTIONSTATE_GETUPDATESTATUSで返却するステータス
		public const UInt32 UPDATESTATUS_END			= 0x00000001;	// 展開完了
		/// <summary>
		/// The values 1, 2 and 4 are single bits, but 0x30 equals 0x10 | 0x20. A status of 0x30
		/// would therefore also pass a mask test for 0x10 or for 0x20, so compare these statuses
		/// with ==.
		/// </summary>
		public const UInt32 UPDATESTATUS_NOTYET			= 0x00000002;	// 展開未実施
        public const UInt32 UPDATESTATUS_NOTYET_RECOVERY= 0x00000004;	// 展開未実施(リカバリ中)
        public const UInt32 UPDATESTATUS_COPING			= 0x00000010;	// コピー実行中
		public const UInt32 UPDATESTATUS_MERGING		= 0x00000020;	// マージ実行中
		public const UInt32 UPDATESTATUS_RENAMING		= 0x00000030;	// 世代バックアップ実行中
		public const UInt32 UPDATESTATUS_REBOOTING		= 0x00000040;	// 再起動実行中
		/// <summary>
		/// 0xFF, 0xFFF and 0xFFFF each contain every lower bit, so a mask test for any status above
		/// also matches them.
		/// </summary>
		public const UInt32 UPDATESTATUS_OFFTHEOBJECT	= 0x000000FF;	// 対象外
        public const UInt32 UPDATESTATUS_NEEDRECOVER	= 0x00000FFF;	// リカバリが必要な状態
		public const UInt32 UPDATESTATUS_UNDEFINED		= 0x0000FFFF;	// 未定義

        // ACTIONSTATE_GETUPDATETYPEで返却する反映タイプ
        public const UInt32 UPDATETYPE_FULL             = 0x00000001;	// フル更新
        /// <summary>
        /// The type codes are 1 and 2, with 0xFF for undefined. This set is separate from the
        /// status codes even where the numbers coincide, as with the value 1.
        /// </summary>
        public const UInt32 UPDATETYPE_BACK             = 0x00000002;	// バックアップ反映
        public const UInt32 UPDATETYPE_UNDEFINED        = 0x000000FF;	// 未定義

 		// NaviStudio5識別文字列
		public const String NaviStudioIdentify = "Launcher";
        // Zone-Belay エージェント
        public const String CYBER_ZONEBAGENT = "13CyberPA/2.000000";
        // http通信時の改行コード
		public const String CRLF = "\r\n";
		// http通信時のマルチパート識別文字列
		public const String BOUNDARY_DEFINE = "NaviStudioBoundary";
		// ヘッダーのセパレータ
		public const String BOUNDARY     = "--NaviStudioBoundary";
		/// <summary>
		/// BOUNDARY is -- followed by BOUNDARY_DEFINE and opens each part. CLOSEBOUNDARY adds a
		/// trailing -- and ends the body. BOUNDARY_STR is the opening line with its CRLF.
		/// </summary>
		public const String CLOSEBOUNDARY= "--NaviStudioBoundary--";
		public const String BOUNDARY_STR = "--NaviStudioBoundary\r\n";
		/// <summary>
		/// {0} is the form field name, and FORMDATA_FILE_FORMAT also takes the file name as {1}.
		/// Both end with CRLF, so the blank CRLF line that separates part headers from content must
		/// still be added after them.
		/// </summary>
		public const String FORMDATA_FORMAT = "Content-Disposition: form-data; name=\"{0}\"\r\n";
		public const String FORMDATA_FILE_FORMAT = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n" + "Content-Type: application/octet-stream\r\n";
        
		// アップロードファイルの最大サイズ
        public const uint UploadFileMaxSize_10MB = 10485760;

        // 共通戻り値
		public const string COMMON_RETURN_CODE = "RET=";
		// 速度計測結果
		public const string CONF_URI_ERROR_PREFIX = "ErrorCode=";
		/// <summary>
		/// CONF_URI_ERROR_PREFIX, SPEEDTEST_URI_PREFIX and COMMON_RETURN_CODE each end with =, so
		/// the value begins at the prefix's Length.
		/// </summary>
		public const string SPEEDTEST_URI_PREFIX = "URL=";
		// 共通&文字列
		public const string COMMON_AND = "&";

        // 速度計測URIのパラメータタイプ
		public const uint SPEEDURL_PARAM_TYPE_CHECKTYPE = 0;
		/// <summary>
		/// The parameter types run consecutively from 0 to 4.
		/// </summary>
		public const uint SPEEDURL_PARAM_TYPE_MAXSPEED = 1;
		public const uint SPEEDURL_PARAM_TYPE_HIGHSPEED = 2;
		public const uint SPEEDURL_PARAM_TYPE_MIDSPEED = 3;
		public const uint SPEEDURL_PARAM_TYPE_LOWSPEED = 4;
		// 速度テストの返り値
		public const uint SPEEDTEST_SUCCEED = 0;

        // pclink.dat固定文字列
		public const String PCLINKDAT = "PCLINK.DAT";

        // NaviStudio5
        public const string NAVISTUDIO5_LAUNCHER = "NaviStudio5_Launcher";
        public const uint FORMATVERSION_13MODEL = 0x03000000;
        public const ushort PROGRAMYEAR_13MODER = 8211;

        // 一時フォルダ
        public const string DEFAULT_TEMPDIR = "temp";

        // DB保存先
        public const string DEFAULT_DBDIR = "ScouterManager";

        // ファイル名
        public static string NaviInfoFullPath = @"C:/ProgramData/ExampleVendor/NaviStudio5/Nav/";
        /// <summary>
        /// Built from NaviInfoFullPath once, when the class initializes. NaviInfoFullPath is a
        /// writable static field, so reassigning it later leaves this path pointing at the old
        /// folder. NaviInfoFullPath uses forward slashes while callers append names with
        /// backslashes, and Windows file APIs accept both.
        /// </summary>
        public static string LAUNCHER_INI_FILENAME = NaviInfoFullPath + @"NaviStudio5Launcher.ini";

		// ini書き出しセクション
		public static string SettingSection = "Setting";
		
		// NaviStudio5Launcher.iniの書き出し項目("AutoStart"=NaviStudio5の起動 "AgentHWND"=NaviStudio5Agentのウィンドウハンドル)
		public static string KEY_AUTOSTARTLAUNCHER = "AutoStart";
		/// <summary>
		/// Keys inside the section named by SettingSection of the launcher INI file.
		/// </summary>
		public static string KEY_AGENTHWND = "AgentHWND";

		/// <summary>
		/// Equals the text that bool.ToString() produces for true.
		/// </summary>
		public const string TrueValue = "True";
	
		// タイトル
		public const string LAUNCHER_TITLE_NAME              = "NaviStudio5 Launcher";	// ランチャー

		// ログファイル名列挙
		public static String[] LOGFILE_NAME_TABLE = {
                                                       "Launcher.log",           
                                                       "UpdateManager.log",
                                                       "MaintenanceManager.log",
                                                       "ScouterManager.log",
                                                       "ServiceApp.log",
                                                       "NaviStudio5.log"
                                                   };


    }
}
