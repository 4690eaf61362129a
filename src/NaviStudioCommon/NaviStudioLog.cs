/*
 * Sets up one process-wide log4net logger. InitLog picks a log file path from the log ID and from
 * whether DebugMode.ini sits in the current directory. It then publishes that path and the ID as
 * global properties and loads the logging configuration from the application's conf/LogConfig.xml
 * resource. LogWriter hands the logger to the rest of the program, so InitLog has to run first.
 */
using System;
using System.Windows;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics.Eventing.Reader;
using System.Resources;
using log4net;


namespace NaviStudioCommon
{
    /// <summary>
    /// ログクラス
    /// </summary>
    public static class NaviStudioLog
    {
        //ログID
        public const string LogIDLauncher = "Launcher";
        /// <summary>
        /// Each ID becomes a file name as the ID plus .log, which gives the names listed in
        /// StaticCommon.LOGFILE_NAME_TABLE.
        /// </summary>
        public const string LogIDUpdateManager = "UpdateManager";
        public const string LogIDMaintenanceManager = "MaintenanceManager";
        public const string LogIDScouterManager = "ScouterManager";
        public const string LogIDServiceApp = "ServiceApp";
        private const string LogIDUnknown = "NaviStudio5";
        private const string LogFileExtension = ".log";
        private const string LogoutFormat = "[%username] [%d{yyyy-MM-dd HH:mm:ss}] [%p] [%C] %n [%m] %n";
        private const string DebugModeFileName = "DebugMode.ini";

        /// <summary>
        /// Null until InitLog runs; a later InitLog replaces it for every caller.
        /// </summary>
        private static log4net.ILog _NaviStudioLog;

        /// <summary>
        /// ログの初期化を行う
        /// </summary>
        /// <param name="LogID">ログID</param>
        public static void InitLog(string LogID)
        {
            // ログパスを取得する
            string sLogPath = GetLogPath(LogID);
            // ログインスタンスを生成する
            CreateLogInstance(LogID, sLogPath);

            return;
        }


        /// <summary>
        /// ログ書き出し用の窓口
        /// </summary>
        public static log4net.ILog LogWriter() 
        {
            // Returns null before InitLog has run, so logging calls made earlier throw
            // NullReferenceException.
            return _NaviStudioLog;
        }


        /// <summary>
        /// ログ書き出しのインスタンスを生成する
        /// </summary>
        /// <param name="sLogID">ログのID(未指定の場合は、NaviStudio5)</param>
        /// <param name="sLogPath">ログのパス</param>
        private static void CreateLogInstance(string sLogID, string sLogPath)
        {

            ////ログ保存先を設定
            log4net.GlobalContext.Properties["LogName"] = sLogPath;

            //// ログ設定ファイルの場所を設定
            Uri configFile = new Uri("pack://application:,,,/conf/LogConfig.xml");

            log4net.GlobalContext.Properties["LogID"] = sLogID;

            // The logger is named by the log ID, so calling again with the same ID returns the
            // same named logger.
            _NaviStudioLog = LogManager.GetLogger(sLogID);

            using (Stream configStream = Application.GetResourceStream(configFile).Stream)
            {
                // Configure runs after LogName and LogID have been set, so the configuration it
                // reads can refer to both properties.
                log4net.Config.XmlConfigurator.Configure(configStream);
            }

            return;
        }

        /// <summary>
        /// ログIDから対応したログファイルのパスを取得する
        /// </summary>
        /// <param name="sLogID">ログのID</param>
        /// <returns>ログファイルのパス</returns>
        private static string GetLogPath(string sLogID)
        {
            // インストールフォルダを取得する
            string sCurrentPath = Environment.CurrentDirectory + "\\";

            // ログファイル名＋拡張子
            string sWriteLogFileName = sLogID + LogFileExtension;

            string sLogPath;

            // Only the presence of DebugMode.ini matters; its content is not read. The check is
            // relative to the process's current directory, which depends on how the program was
            // started.
            if (File.Exists(sCurrentPath + DebugModeFileName) == true)
            {
                // デバックモードの場合、インストールフォルダ直下のlogフォルダに格納する
                sLogPath = sCurrentPath + @"log\";

                // ディレクトリが無い場合には作成する
                if (Directory.Exists(sLogPath) == false)
                {
                    Directory.CreateDirectory(sLogPath);
                }

            }
            else
            {
                // リリース品の場合は共通のログフォルダにログを格納する
                sLogPath = StaticCommon.NaviInfoFullPath + "log\\";

                // ディレクトリが無い場合には作成する
                if (Directory.Exists(sLogPath) == false)
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(sLogPath);
                }
            }

            // ディレクトリ名＋Logファイル名
            string sLogFilePath = sLogPath + sWriteLogFileName;

            // Example: the ID Launcher without DebugMode.ini gives NaviInfoFullPath followed by
            // log\Launcher.log.
            return sLogFilePath;
        }

    }
}
