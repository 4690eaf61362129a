namespace NaviStudioCommon
{
    /// <summary>
    /// エラー定義
    /// </summary>
    public static class NaviStudioErrorDefinition
    {
        #region ----- WebExceptionエラー -----
        /// <summary>
        /// 名前解決エラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_NAMERESOLUTIONFAILURE = 0x00001000;
        /// <summary>
        /// 名前解決後、Connectionエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_CONNECTFAILURE = 0x00002000;
        /// <summary>
        /// Receiveエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_RECEIVEFAILURE = 0x00003000;
        /// <summary>
        /// Sendエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_SENDFAILURE = 0x00004000;
        /// <summary>
        /// パイプラインエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_PIPELINEFAILURE = 0x00005000;
        /// <summary>
        /// リクエストキャンセル
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_REQUESTCANCELED = 0x00006000;
        /// <summary>
        /// プロトコルエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_PROTOCOLERROR = 0x00007000;
        /// <summary>
        /// Connectし直後の接続クローズ
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_CONNECTIONCLOSED = 0x00008000;
        /// <summary>
        /// TCP/IPネットワークプロトコルスタックエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_TRUSTFAILURE = 0x00009000;
        /// <summary>
        /// SSLベースのセキュアチャンネルエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_SECURECHANNELFAILURE = 0x0000A000;
        /// <summary>
        /// HTTP準拠プロトコル上の行違反
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_SERVERPROTOCOLVIOLATION = 0x0000B000;
        /// <summary>
        /// キープアライブエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_KEEPALIVEFAILURE = 0x0000C000;
        /// <summary>
        /// 同期Pending失敗
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_PENDING = 0x0000D000;
        /// <summary>
        /// リクエストタイムアウト
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_TIMEOUT = 0x0000E000;
        /// <summary>
        /// プロキシ名前解決失敗
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_PROXYNAMERESOLUTIONFAILURE = 0x0000F000;
        /// <summary>
        /// WebExceptionで上記エラーで分類られないエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_UNKNOWNERROR = 0x0000F100;
        /// <summary>
        /// ResponseStatusがMessageLengthLimitを超えた
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_MESSAGELENGTHLIMITEXCEEDED = 0x0000F200;
        /// <summary>
        /// CacheEntryOnly指定によりキャッシュなし
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_CACHEENTRYNOTFOUND = 0x0000F300;
        /// <summary>
        /// CachePolicyエラー
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_REQUESTPROHIBITEDBYCACHEPOLICY = 0x0000F400;
        /// <summary>
        /// プロキシとのSSL通信ができない＝NavigineServerにアクセスできない
        /// </summary>
        public const uint NSLERROR_WEBEXCEPTION_REQUESTPROHIBITEDBYPROXY = 0x0000F500;
        /// <summary>
        /// WEBプロトコル系以外でエラーが発生した時に返すエラーコード
        /// </summary>
        public const uint NSLERROR_WEB_OTHERERROR = 0x00000FFE;
        #endregion

        #region ----- エラータイプとサブビット -----
        /// <summary>
        /// エラータイプ　識別
        /// </summary>
        public const uint NSLERROR_ERRORTYPE_IDENTITY = 0xFF000000;
        /// <summary>
        /// エラータイプ　being
        /// </summary>
        public const uint NSLERROR_ERRORTYPE_OTHER = 0x00000000;
        /// <summary>
        /// エラータイプ　server
        /// </summary>
        public const uint NSLERROR_ERRORTYPE_SERVER = 0x01000000;
        /// <summary>
        /// エラータイプ　sd
        /// </summary>
        public const uint NSLERROR_ERRORTYPE_SD = 0x02000000;
        /// <summary>
        /// エラータイプ　internal
        /// </summary>
        public const uint NSLERROR_ERRORTYPE_INTERNAL = 0x03000000;

        /// <summary>
        /// 識別ビット：　識別子
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_IDENTITY = 0x00F00000;
        /// <summary>
        /// 識別ビット：　地図DL
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_DATAUPDATE = 0x00100000;
        /// <summary>
        /// 識別ビット：　認証
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_USERAUTHENT = 0x00200000;
        /// <summary>
        /// 識別ビット：　version情報
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_GETAPPVERSION = 0x00300000;
        /// <summary>
        /// 識別ビット：　ログアップロード
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_LOGUPLOAD = 0x00400000;
        /// <summary>
        /// 識別ビット：　歩き回り
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_SMARTLOOP = 0x00500000;
        /// <summary>
        /// 識別ビット：　天気情報
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_WEATHER = 0x00600000;
        /// <summary>
        /// 識別ビット：　プローブ
        /// </summary>
        public const uint NSLERROR_ERRORFUNCTION_PROBE = 0x00700000;

        /// <summary>
        /// 識別ビット単位で上位2ビットが全ビットONの識別
        /// </summary>
        public const uint NSLERROR_ERRORIF_IDENTITY = 0x000F0000;
        /// <summary>
        /// ダウンロード一覧情報取得
        /// </summary>
        public const uint NSLERROR_ERRORIF_DOWNLOAD_LIST = 0x00010000;
        /// <summary>
        /// ダウンロード設定情報取得
        /// </summary>
        public const uint NSLERROR_ERRORIF_CONF = 0x00020000;
        /// <summary>
        /// ダウンロード処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_DOWNLOAD = 0x00030000;
        /// <summary>
        /// 送信処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_TRANSMIT = 0x00040000;
        /// <summary>
        /// 取得完了通知処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_COMPLEATE = 0x00050000;
        /// <summary>
        /// 速度測定は取得時の処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_SPEEDTEST_GET_URL = 0x00060000;
        /// <summary>
        /// 速度測定処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_SPEEDTEST = 0x00070000;
        /// <summary>
        /// 速度設定時の処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_SPEEDTEST_SET_SPEED = 0x00080000;
        /// <summary>
        /// 速度測定時で閾値をFromServerした時の処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_SPEEDTEST_GET_BORDER = 0x00090000;

        /// <summary>
        /// デバイス認証処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_DEVICEAUTHENT = 0x00010000;
        /// <summary>
        /// ユーザー認証処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_USERAUTHENT = 0x00020000;
        
        /// <summary>
        /// ログアップロードチェック
        /// </summary>
        public const uint NSLERROR_ERRORIF_LOGUPLOADCHECK = 0x00010000;
        /// <summary>
        /// ログアップロード
        /// </summary>
        public const uint NSLERROR_ERRORIF_LOGUPLOAD = 0x00020000;

        /// <summary>
        /// 歩き回りチェック
        /// </summary>
        public const uint NSLERROR_ERRORIF_SMARTLOOPCHECK = 0x00010000;        
        /// <summary>
        /// 歩き回りアップロード
        /// </summary>
        public const uint NSLERROR_ERRORIF_SMARTLOOP = 0x00020000;            

        /// <summary>
        /// プローブランク進捗取得
        /// </summary>
        public const uint NSLERROR_ERRORIF_PROBECHECK = 0x00010000;       
        /// <summary>
        /// プローブ転送処理
        /// </summary>
        public const uint NSLERROR_ERRORIF_PROBEUPLOAD = 0x00020000;
        /// <summary>
        /// プローブ転送後
        /// </summary>
        public const uint NSLERROR_ERRORIF_PROBEEND = 0x00030000;

        /// <summary>
        /// 識別ビット単位で上位2ビットが全ビットON、S-D系以外の時のエラー詳細用
        /// </summary>
        public const uint NSLERROR_ERRORDETAIL_IDENTITY = 0x0000FFFF;
        /// <summary>
        /// Web通信他関係の詳細用
        /// </summary>
        public const uint NSLERROR_ERRORDETAIL_IDWEB = 0x00000FFF;
        #endregion

        #region -----　地図チャージ　結果コード　-----
        /// <summary>
        /// 成功
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_SUCCESS = 0;
        /// <summary>
        /// エラー：氏名不一致
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_NAME = 1;
        /// <summary>
        /// エラー：パスワード不一致
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_PASS = 2;
        /// <summary>
        /// エラー：機器No./ライセンスキー未登録
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_DEVICE_NO_GET_ERROR = 3;
        /// <summary>
        /// エラー：機器No./ライセンスキー復元失敗
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_DEVICE_NO_DECRYPT_ERROR = 4;
        /// <summary>
        /// エラー：ナビパックCＤ厳格認証中
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_CERTIFYING = 5;
        /// <summary>
        /// エラー：ログイン中
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_LOGIN = 6;
        /// <summary>
        /// エラー：秘密情報二重格納
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_DOUBLE_CCID = 7;
        /// <summary>
        /// エラー：秘密情報不一致
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_UN_MATCH_CCID = 8;
        /// <summary>
        /// エラー：ユーザーなし
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_NO_USER = 9;
        /// <summary>
        /// エラー：ユーザー停止中
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_STOP_USER = 10;
        /// <summary>
        /// エラー：ユーザー解除中
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_EXIT_USER = 11;
        /// <summary>
        /// エラー：盗難届出あり
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_STOLEN = 12;
        /// <summary>
        /// エラー：未購入
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_NOT_BUY = 13;
        /// <summary>
        /// エラー：地図種別異常
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_KIND_ERROR = 14;
        /// <summary>
        /// エラー：地図種別詳細異常
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_KINDDETAIL_ERROR = 15;
        /// <summary>
        /// エラー：本アプリケーションバージョン異常
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSION_ERROR = 16;
        /// <summary>
        /// エラー：ライセンスキー異常
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_LICENSEKEY_ERROR = 17;
        /// <summary>
        /// エラー：CCID異常
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_CCID_ERROR = 18;
        /// <summary>
        /// エラー：ライセンスキーNG
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_LICENSEKEY_NG = 19;
        /// <summary>
        /// エラー：ライセンスキー未確認
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_REGULATE_LICENSEKEY = 20;
        /// <summary>
        /// エラー：充実化年度ライセンス認証（充実化年度不一致）
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_YEAR_ERROR = 21;
        /// <summary>
        /// エラー：データサイズ超過
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FILESIZEOVER_ERROR = 24;
        /// <summary>
        /// エラー:機器No.未登録
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_NO_DEVICENO_ERROR = 25;

        /// <summary>
        /// エラー：地図IMF不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_MAP = 81;
        /// <summary>
        /// エラー：軌道IMF不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_ORBIS = 82;
        /// <summary>
        /// エラー:プログラムIMF不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_PROGRAM = 83;
        /// <summary>
        /// エラー:PC_APPIMF不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_PCAPP = 84;
        /// <summary>
        /// エラー：地図データなし
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_NO_UPLOAD = 85;
        /// <summary>
        /// エラー：ITT-IMF不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_ITT_IMF_ERROR = 86;
        /// <summary>
        /// エラー:検索データIMF不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_SEARCH = 87;
        /// <summary>
        /// エラー:HUD-APPIMF不正
        /// (名称未定)
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_FAILURE_BT = 88;
        /// <summary>
        /// エラー：本サーバーの内部エラー
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_ERROR = 99;

        /// <summary>
        /// 地図バージョン不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSONERROR_MAP = 71;

        /// <summary>
        /// 軌道バージョン不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSONERROR_ORBIS = 72;
        /// <summary>
        /// 情報部・プログラムバージョン不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSONERROR_NAVI = 73;
        /// <summary>
        /// 検索データバージョン不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSONERROR_SEARCH = 77;

        /// <summary>
        /// CS部データ（光ビーコン情報）バージョン不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSONERROR_CS = 74;

        /// <summary>
        /// HUD-APPパッケージ用地図バージョン不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSONERROR_HUDDATA = 75;

        /// <summary>
        /// HUD-プログラムnaviappバージョン不正
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_VERSONERROR_HUDPROGRAM = 79;


        /// <summary>
        /// ペアリングなし
        /// </summary>
        public const uint NSLERROR_ITT_RESULT_NOPARING = 0x000000fb;
        #endregion

        #region -----　天気情報　結果コード　-----
        /// <summary>
        /// エラー：HTTPステータスコード -- 認証失敗
        /// </summary>
        public const uint NSLERROR_ITT_WEATHER_UNAUTHORIZED = 401;
        /// <summary>
        /// エラー：HTTPステータスコード -- アクセスが禁止されています
        /// </summary>
        public const uint NSLERROR_ITT_WEATHER_FORBIDDEN = 403;
        /// <summary>
        /// エラー：HTTPステータスコード -- 対象が見つらない
        /// </summary>
        public const uint NSLERROR_ITT_WEATHER_NOTFOUND = 404;
        /// <summary>
        /// エラー：HTTPステータスコード -- 内部サーバエラー	
        /// </summary>
        public const uint NSLERROR_ITT_WEATHER_INTERNALSERVERERROR = 500;
        /// <summary>
        /// エラー：HTTPステータスコード -- 内部サーバエラー	
        /// </summary>
        public const uint NSLERROR_ITT_WEATHER_SERVICEUNAVAILABLE = 503;
        #endregion

        #region -----　ITTインフォチャージ　パス情報認証結果コード　-----

        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_OK = 0;
        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_NO_CONSENT = 1;
        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_TERM = 2;
        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_NO_CCID = 3;
        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_DOUBLE_CCID = 4;
        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_EXIT = 5;

        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_CCID_ERROR = 152;
        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_ERROR = 153;
        /// <summary>
        /// パス情報認証結果コード
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_OTP_OTHER = 255;
        #endregion

        #region -----　ITTインフォチャージ　INFOCHARGE結果コード　-----

        /// <summary>
        /// データなし
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_NODATA = 15;
        /// <summary>
        /// パラメータ不正
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_PARAM_ILLIEGAL = 1;
        /// <summary>
        /// 認証OTP異常
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_AUTH_OTP = 17;
        /// <summary>
        /// 認証CCID異常
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_AUTH_CCID = 18;
        /// <summary>
        /// VICSデータなし
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_NOVICS = 19;
        /// <summary>
        /// メッシュ異常
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_MESH_ILLIEGAL = 20;
        /// <summary>
        /// VICSデータ生成エラー
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_VICS_CREATE = 21;
        /// <summary>
        /// アクセス集中
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_OVER_ACCESS = 22;
        /// <summary>
        /// サイズオーバー
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_SIZE_OVER = 23;
        #endregion

        #region -----　ITTインフォチャージ　STEALTH結果コード　-----

        /// <summary>
        /// パラメータ不正
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_PARAM_ILLIEGAL = 1;
        /// <summary>
        /// 認証OTP異常
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_AUTH_OTP = 65535;
        /// <summary>
        /// 認証CCID異常
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_AUTH_CCID = 65534;
        /// <summary>
        /// VICSデータなし
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_NOVICS = 256;
        /// <summary>
        /// メッシュ異常
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_MESH_ILLIEGAL = 258;
        /// <summary>
        /// VICSデータ生成エラー
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_VICS_CREATE = 260;
        /// <summary>
        /// アクセス集中
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_OVER_ACCESS = 261;
        /// <summary>
        /// サイズオーバー
        /// </summary>
        public const uint NSLERROR_SMARTLOOP_ERROR_SIZE_OVER = 16;
        #endregion

        #region -----　ITT正本のAPI用結果コード (TrucCharge,OrbisCharge,InfoCharge_Get,InfoCharge_Put)　-----

        /// <summary>
        /// その他エラー(LIN3_APPERROR_GLOBAL_VALUE_WG以外)
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_SVR_OTHER = 153;


        #endregion

        #region -----　ログアップロード　-----

        /// <summary>
        /// その他エラー
        /// </summary>
        public const uint NSLERROR_LOGUPLOAD_OTHER_ERROR = 0xF001;
        /// <summary>
        /// 収集時エラー
        /// </summary>
        public const uint NSLERROR_LOGUPLOAD_COLLECT_ERROR = 0xF002;
        /// <summary>
        /// 削除時エラー
        /// （ログアップロードアップロードの場合はこのエラー無視する場合もあり）
        /// </summary>
        public const uint NSLERROR_LOGUPLOAD_DELETE_ERROR = 0xF003;
        /// <summary>
        /// 圧縮時エラー
        /// </summary>
        public const uint NSLERROR_LOGUPLOAD_ZIP_ERROR = 0xF004;
        #endregion

        #region -----　プローブチャージ　-----

        #region -----　プローブチャージ　アフタープロセス[AfterProcTemplate]　-----
        /// <summary>
        /// プローブチャージ　成功
        /// </summary>
        public const uint NSLERROR_PROBE_SUCCESS = 0;
        /// <summary>
        /// プローブチャージ　エラー：プローブ送信同意未選択
        /// </summary>
        public const uint NSLERROR_PROBE_NO_CONSENT = 1;
        /// <summary>
        /// プローブチャージ　エラー：期限切れ
        /// </summary>
        public const uint NSLERROR_PROBE_TERM = 2;
        /// <summary>
        /// プローブチャージ　エラー：ナビパックCD未セット
        /// </summary>
        public const uint NSLERROR_PROBE_NO_CCID = 3;
        /// <summary>
        /// プローブチャージ　エラー：ナビパックCＤ厳格認証中
        /// </summary>
        public const uint NSLERROR_PROBE_CERTIFYING = 5;
        /// <summary>
        /// プローブチャージ　エラー：強制終了
        /// </summary>
        public const uint NSLERROR_PROBE_USER_EXIT = 6;
        /// <summary>
        /// プローブチャージ　エラー：ユーザーID無し
        /// </summary>
        public const uint NSLERROR_PROBE_NO_USER = 7;
        /// <summary>
        /// プローブチャージ　エラー：unzip error
        /// </summary>
        public const uint NSLERROR_PROBE_UNZIP_ERROR = 95;
        /// <summary>
        /// プローブチャージ　エラー：ランクファイル認証エラー
        /// </summary>
        public const uint NSLERROR_PROBE_AUTHENT_ERROR = 96;
        /// <summary>
        /// プローブチャージ　エラー：ランクファイルデコードエラー
        /// </summary>
        public const uint NSLERROR_PROBE_DECOD_ERROR = 97;
        /// <summary>
        /// プローブチャージ　エラー： ランクファイルデバイスNoエラー
        /// </summary>
        public const uint NSLERROR_PROBE_DEVICENO_ERROR = 98;
        /// <summary>
        /// プローブチャージ　エラー：本サーバの内部エラー
        /// </summary>
        public const uint NSLERROR_PROBE_ERROR = 99;
        #endregion

        #region -----　プローブチャージ　デバイス認証[OTPAuthenticationTemplate]　-----

        /// <summary>
        /// プローブチャージ　エラー：内部エラー
        /// </summary>
        public const uint NSLERROR_PROBE_INTERNAL_ERROR = 0xFF01;
        /// <summary>
        /// プローブチャージ　エラー：openエラー
        /// </summary>
        public const uint NSLERROR_PROBE_OPEN_ERROR = 0xFF02;
        /// <summary>
        /// プローブチャージ　エラー：readエラー
        /// </summary>
        public const uint NSLERROR_PROBE_READ_ERROR = 0xFF03;
        /// <summary>
        /// プローブチャージ　エラー：writeエラー
        /// </summary>
        public const uint NSLERROR_PROBE_WRITE_ERROR = 0xFF04;
        /// <summary>
        /// プローブチャージ　エラー：deleteエラー
        /// </summary>
        public const uint NSLERROR_PROBE_DELETE_ERROR = 0xFF05;
        /// <summary>
        /// プローブチャージ　エラー：他機種データ転送エラー
        /// （他機種専用エラー）
        /// </summary>
        public const uint NSLERROR_PROBE_OTHER_MODEL_DATA = 0xFF06;
        /// <summary>
        /// プローブチャージ　エラー：他機種専用のデータ転送エラー
        /// （自機種専用エラー）
        /// </summary>
        public const uint NSLERROR_PROBE_NOTHISMODELDATA = 0xFF07;

        #endregion

        #endregion

        #region -----　小分類不使用だが大分類用に該当分類をはさんだ最大数の分類　-----
        #region -----　地図チャージ　-----
        //「共通　」変わらず
        /// <summary>
        /// 共通　正常
        /// </summary>
        public const uint NSLERROR_NO_ERROR = 0;
        /// <summary>
        /// 共通　処理中断
        /// </summary>
        public const uint NSLERROR_ABORT = 0xFF00;     // 処理中断
        /// <summary>
        /// 共通　異常終了
        /// </summary>
        public const uint NSLERROR_ERROR = 0xFFFF;     // 異常終了
        #endregion

        #region -----　認証　-----
        //「認証関連　」変わらず

        /// <summary>
        /// 認証
        /// ユーザ情報ファイル異常
        /// </summary>
        public const uint NSLERROR_USERFILE_ERROR = 0xFF01;
        /// <summary>
        /// アプリ共通
        /// 初期化異常
        /// </summary>
        public const uint NSLERROR_INITIALIZE = 0xFF03;
        /// <summary>
        /// アプリ共通
        /// DLL異常。呼び出したDLLが異常だったとき
        /// </summary>
        public const uint NSLERROR_PCLINK_ERROR = 0xFF03;
        /// <summary>
        /// 認証
        /// 未接続状態
        /// </summary>
        public const uint NSLERROR_UNCONNECT = 0xFF04;
        /// <summary>
        /// 認証
        /// HTTPポストデータ作成異常
        /// </summary>
        public const uint NSLERROR_POSTDATA_ERROR = 0xFF05;
        /// <summary>
        /// 認証
        /// 接続先設定異常
        /// </summary>
        public const uint NSLERROR_CONETIONPARAM_ERROR = 0xFF07;
        /// <summary>
        /// 認証
        /// ダウンロードリスト不正
        /// </summary>
        public const uint NSLERROR_NEED_LOGIN_ERROR = 0xFF08;

        /// <summary>
        /// アプリ共通
        /// ユーザ認証登録なし
        /// </summary>
        public const uint NSLERROR_USER_UNREGISTERED = 65288; // アプリ共通

        /// <summary>
        /// インフォチャージ
        /// 内部エラー
        /// </summary>
        public const uint NSLERROR_INFOCHARGE_INTERNAL_ERROR = 65289;
        #endregion

        #region -----　ログアップロード　-----
        //ログアップロード

        /// <summary>
        /// アプリ共通
        /// 地図データ未更新
        /// </summary>
        public const uint NSLERROR_SD_UEXIST = 0xFFF6;    // 2016/05/24 ログUP 追加
        #endregion
        #endregion
        /// <summary>
        /// DlAppのロードされているDLLのサーバー関係の情報取得時後に発生するエラーコード　空き条件(misiland.support_functionの データが　0(空き容量不足)の時にエラーを発生)
        /// </summary>
        public const uint NSLERROR_NO_NETWORK = 0xF001;     
        /// <summary>
        /// 解析のアプリのREQ数が多すぎなどの解析側の
        /// 地図側関係がないのに起きているエラーの時のエラー
        /// </summary>
        public const uint ANALYZE_ILLIEGAL_DATA = 0x0FFF;

        #region ========================== 地図充電エラー発生箇所情報 =================================
        #region ---- 地図チャージエラー ----
        /// <summary>
        /// 地図チャージ　エラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_ERROR = 0xFFFF;          // エラー
        /// <summary>
        /// 地図チャージ　中断
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_ABORT = 0xFF00;          // 中断
        /// <summary>
        /// 地図チャージ 地図更新済み
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_SD_UEXIST = 0xFFF6;      // 地図更新済み
        /// <summary>
        /// 地図チャージ　データの種類指定異常
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_DATAKIND_ERROR = 0x0102; // データの種類指定異常
        /// <summary>
        /// 地図チャージ　データのファイルのオープンエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_FILEOPENERROR = 0x0103;  // データのファイルのオープンエラー
        /// <summary>
        /// 地図チャージ　データのファイルのリードエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_FILEREADERROR = 0x0104;  // データのファイルのリードエラー
        /// <summary>
        /// 地図チャージ　データのファイルのライトエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_FILEWRITEERROR = 0x0105; // データのファイルのライトエラー
        /// <summary>
        /// 地図チャージ　受信速度低下
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_SPEED_LOWER = 0x0106;    // 受信速度低下
        /// <summary>
        /// 地図チャージ　伝送CRCエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_CRC = 0x0107;             // 伝送CRCエラー
        /// <summary>
        /// 地図チャージ　伝送が一定回数上限エラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_NUM = 0x0108;             // 伝送が一定回数上限エラー
        /// <summary>
        /// 地図チャージ　伝送データサイズが一定数上限エラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SIZE = 0x0109;            // 伝送データサイズが一定数上限エラー
        /// <summary>
        /// 地図チャージ　DL指示不正
        /// </summary> 
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_DATA_ILLEGAL = 0x010A;    // DL指示不正・DL中に他目的パケット
        /// <summary>
        /// 地図チャージ　CRC(ダウンロードファイル)
        /// </summary>
        public const uint NSLERROR_DL_CRC_ERROR = 263;
        /// <summary>
        /// 地図チャージ　検索データなし（DLファイルなし等）
        /// </summary>
        public const uint NSLERROR_NODATA = 0xFF02;    //検索データなし（DLファイルなし等）
        /// <summary>
        /// SDカードのロックがかかっている。
        /// </summary>
        public const uint NLSERROR_SDCARD_LOCK = 0xEE02;
        #endregion

        #region ----- 地図チャージその他アプリケーションエラー発生箇所エラー ------
        /// <summary>
        /// 地図チャージ　アプリケーションエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_APLERROR = 0x0200;          // アプリケーションエラー
        /// <summary>
        /// 地図チャージ　srcのファイルアクセスエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SRCFILEERROR = 0x0210;      // srcのファイルアクセスエラー
        /// <summary>
        /// 地図チャージ　dstのファイルアクセスエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_DSTFILEERROR = 0x0220;      // dstのファイルアクセスエラー
        /// <summary>
        /// 地図チャージ　gzipのファイルアクセスエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_GZIPERROR = 0x0230;         // gzipのファイルアクセスエラー
        /// <summary>
        /// 地図チャージ　地図設定ファイル生成エラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_CONFERROR = 0x0240;         // 地図設定ファイル生成エラー
        /// <summary>
        /// 地図チャージ　解凍時にHDDの空き容量が無い
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_GZIPHDDFREESPACENOTENOUGH = 0x0250; // 解凍時にHDDの空き容量が無い
        /// <summary>
        /// 地図チャージ　データ新規エラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_NEWERROR = 0x0260;          // データ新規エラー
        /// <summary>
        /// 地図チャージ　ファイル新規エラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_CREATEFILEERROR = 0x270;    // ファイル新規エラー
        /// <summary>
        /// 地図チャージ　書き込みエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_WRITEFILEERROR = 0x0271;    // 書き込みエラー
        /// <summary>
        /// 地図チャージ　読み込みエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_UNAUTHORIZEDACCESS = 0x0272;    // 読み込みエラー
        /// <summary>
        /// 地図チャージ　IO読み込み専用
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_READONLY_IOEXCEPTION = 0x0273;    // IO読み込み専用
        /// <summary>
        /// 地図チャージ　読み込み専用（上位はIO）
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_READONLY_UNAUTHORIZEDACCESS = 0x0274;    // 読み込み専用（上位はIO）
        /// <summary>
        /// 地図チャージ　IO未対応（readOnlyAttributeSet）
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_READONLY_IOERROR_IOEXCEPTION = 0x0275;    // IO未対応（readOnlyAttributeSet）
        /// <summary>
        /// 地図チャージ　ディレクトリ未発見
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_DIRECTORYNOTFOUND = 0x0276;    // ディレクトリ未発見
        /// <summary>
        /// 地図チャージ　パスが長すぎ（上位IO）
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_PATHTOOLONG = 0x0277;    // パスが長すぎ（上位IO）
        /// <summary>
        /// 地図チャージ　転送時のライト: IOException.ファイルの上書きができない。ファイルが外部ﾌﾟﾛｾｽに利用中っぽいので上書き不可
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_FILEINUSE_IOEXCEPTION = 0x0278;    // ライト慈しむ
        /// <summary>
        /// 地図チャージ　上位はIO
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_PC_DIRECTORYNOTEMPTY_IOEXCEPTION = 0x0279;    // 上位はIO
        /// <summary>
        /// 地図チャージ　SD新規エラー:TransmitFileにてファイルオープンできない duplicationに対する潜在脅威のため独自NO定義を行ってここから
        /// OSファイルアクセス権限 読み取り専用ファイルへの書き込み場合。ダウンロードとかはチェックしてないが。どうか。IO? 今のところの定義
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_CREATEFILEERROR = 0x0280;    // SD新規エラー
        /// <summary>
        /// 地図チャージ　書きこみエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_WRITEFILEERROR = 0x0281;    // 書きこみエラー
        /// <summary>
        /// 地図チャージ　読み込みエラー
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_UNAUTHORIZEDACCESS = 0x0282;    // 読み込みエラー
        /// <summary>
        /// 地図チャージ　IO読み込み専用
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_READONLY_IOEXCEPTION = 0x0283;    // IO読み込み専用
        /// <summary>
        /// 地図チャージ　読み込み専用（上位はIO）
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_READONLY_UNAUTHORIZEDACCESS = 0x0284;    // 読み込み専用（上位はIO）
        /// <summary>
        /// 地図チャージ　IO未対応（readOnlyAttributeSet）
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_READONLY_IOERROR_IOEXCEPTION = 0x0285;    // IO未対応（readOnlyAttributeSet）
        /// <summary>
        /// 地図チャージ　ディレクトリ未発見
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_DIRECTORYNOTFOUND = 0x0286;    // ディレクトリ未発見
        /// <summary>
        /// 地図チャージ　パスが長すぎ（上位IO）
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_PATHTOOLONG = 0x0287;    // パスが長すぎ（上位IO）
        /// <summary>
        /// 地図チャージ　転送時のライト: IOException.ファイルの上書きができない。ファイルが外部ﾌﾟﾛｾｽに利用中っぽいので上書き不可
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_FILEINUSE_IOEXCEPTION = 0x0288;    // ライト慈しむ
        /// <summary>
        /// 地図チャージ　上位はIO
        /// </summary>
        public const uint NSLERROR_MAPCHARGE_TRANSMIT_SD_DIRECTORYNOTEMPTY_IOEXCEPTION = 0x0289;    // 上位はIO
        #endregion

        #endregion
    }
}
