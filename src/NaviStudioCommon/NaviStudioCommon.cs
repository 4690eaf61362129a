/*
 * Builds per-user folder paths under the local application data folder and holds name constants
 * shared by the NaviStudio5 programs. Each NaviStudioPath method concatenates the
 * LocalApplicationData path, the application subfolder constant and one subfolder constant from
 * NaviStudioCommonDefinition. It only builds strings and neither checks nor creates the folders.
 */
using System;

namespace NaviStudioCommon
{
	// NaviStudio共通パスクラス
	public static class NaviStudioPath
	{
		// NaviStudioアプリケーションデータパス取得
		public static string GetNaviStudioDir()
		{
			// Plain concatenation, not Path.Combine: the constant starts with a backslash to join
			// the special folder and ends with one, so subfolder names can be appended directly.
			string path = Environment.GetFolderPath(
					Environment.SpecialFolder.LocalApplicationData) + NaviStudioCommonDefinition._applicationDataPath;

			return path;
		}

		// 各種データパス
		public static string GetDataDir()
		{
			string path = NaviStudioPath.GetNaviStudioDir() + NaviStudioCommonDefinition._dateFilePath;
			return path;
		}

		public static string GetDownloadDir()
		{
			string path = NaviStudioPath.GetNaviStudioDir() + NaviStudioCommonDefinition._downloadPath;
			return path;
		}

		public static string GetLogDir()
		{
			string path = NaviStudioPath.GetNaviStudioDir() + NaviStudioCommonDefinition._logPath;
			return path;
		}

		public static string GetSettingDir()
		{
			string path = NaviStudioPath.GetNaviStudioDir() + NaviStudioCommonDefinition._settingPath;
			return path;
		}

		public static string GetTemporaryDir()
		{
			string path = NaviStudioPath.GetNaviStudioDir() + NaviStudioCommonDefinition._temporaryPath;
			return path;
		}
	}

	// NaviStudio共通定義クラス
	public class NaviStudioCommonDefinition
	{
		public const string _applicationDataPath = @"\Kestrelworks\NaviStudio5\";

		/// <summary>
		/// Each subfolder name ends with a backslash, so every result is a directory path with a
		/// trailing separator, e.g. GetLogDir returns the application folder followed by Log\.
		/// </summary>
		public const string _dateFilePath = @"Data\";
		public const string _downloadPath = @"Download\";
		public const string _logPath      = @"Log\";
		public const string _settingPath  = @"Setting\";
		public const string _temporaryPath= @"TemporaryFile\";

		// アプリ名
		public const string Launcher_Name			= "NaviStudio5_Launcher.exe";
		public const string MaintenanceM_Name		= "NaviStudio5_MaintenanceManager.exe";
		public const string ScouterM_Name			= "NaviStudio5_ScouterManager.exe";
		public const string UpdateM_Name			= "NaviStudio5_UpdateManager.exe";
		public const string Update_Name				= "NaviStudio5_Update.exe";

		/// <summary>
		/// These seven executable names, from Launcher_Name through Beatjam_Name, make up
		/// _arAPPName; the model name and IEAPPLOW_NAME are not in that list.
		/// </summary>
		public const string Agent_Name				= "NaviStudio5_Agent.exe";
		public const string Beatjam_Name			= "BeatJam5.exe";

		// CyberPAデータのモデル名.
		public const string USER_AGENT_MODEL_CYBER = "CyberPA";

		// IEアプリ名
		public const string IEAPPLOW_NAME = "iexplore.exe";

		// アプリ名リスト
		public static string[] _arAPPName = 
		{
			Launcher_Name,
			MaintenanceM_Name,
			ScouterM_Name,
			UpdateM_Name,
			Update_Name,
			Agent_Name,
			Beatjam_Name,
		};
	}
}
