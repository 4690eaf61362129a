/*
 * Keeps the registered users in memory and mirrors them to UserList.info under
 * StaticCommon.NaviInfoFullPath. Construction parses the file into a dictionary keyed "0", "1",
 * ... in record order. Lookups search that dictionary by nickname, device number or index, and
 * every change rewrites the whole file through WriteFile. A process-wide semaphore serializes
 * AddUser, UpdateUserInfo, CheckLogInUser and DeleteUserInfo(int). Adding a user can also copy
 * that user's map data files into a folder under the root of the drive that holds the install
 * directory.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using System.Threading;

namespace NaviStudioCommon
{
    /// <summary>
    /// ユーザ情報クラス
    /// </summary>
    public partial class UserInfoManager
    {
        /// <summary>
        /// Together with NaviInfoFullPath, this gives the file that both ReadFile and WriteFile
        /// use.
        /// </summary>
        private const string UserDataFileName = "UserList.info";
        /// <summary>
        /// WriteFile puts this after every field, the last one included, because GetItemFromString
        /// can only return a field that has a separator after it.
        /// </summary>
        private const string strInterval = ",";
        private static UserInfoManager _userInfoManager = null;
        /// <summary>
        /// Keys are the decimal indexes 0 to Count-1. New entries take Count as their key, and both
        /// DeleteUserInfo overloads renumber the rest. GetUserInfo(int) and the int.Parse calls on
        /// keys depend on that.
        /// </summary>
        private Dictionary<string, UserInfo> _userList;
        /// <summary>
        /// The semaphore is static with a count of 1, so all instances share it and it admits one
        /// thread at a time. It is not reentrant, so code run while it is held, such as WriteFile
        /// and CopyNaviInfo, must not wait on it again.
        /// </summary>
        private static Semaphore _semaphoreUserInfo = new Semaphore(1, 1);

        /// <summary>
        /// 初期化
        /// </summary>
        public static UserInfoManager Initialize()
        {
            // Each call builds a separate instance that reads the file again. Instances do not
            // share their lists, and a parse error in ReadFile surfaces here as an exception.
            return new UserInfoManager();
        }

        private UserInfoManager()
        {
            _userList = new Dictionary<string, UserInfo>();
            ReadFile();
        }
 
		/// <summary>
		/// 愛称チェック
		/// </summary>
		/// <param name="strDeviceNo">指定した機器番号</param>
		/// <returns>愛称</returns>
        public string GetNickName(string strDeviceNo)
        {
            // Passing a null nickname means only device numbers can match, since Equals(null) on a
            // stored nickname is false.
            string strNickName = null;
            UserInfo cUserinfo = null;
            // ユーザーリストから対象のユーザーを抽出
            if(true == GetUserInfo(null, strDeviceNo, ref cUserinfo))
            {
                // 該当するユーザーが見つかった場合には愛称情報を返却
                strNickName = cUserinfo.strNickName;
            }
            else
            {
                strNickName = null;
            }
            return strNickName;
        }

        /// <summary>
        /// ユーザ情報を取得
        /// </summary>
        /// <param name="strNickname">愛称</param>
        /// <param name="strDeviceNo">機器番号</param>
        /// <param name="cUserInfo">ユーザ情報</param>
        public bool GetUserInfo(string strNickname, string strDeviceNo, ref UserInfo cUserInfo)
        {
            // Returns the first user, in dictionary order, whose nickname matches or any of whose
            // device numbers matches, not just the active one. Example: with user 0 enumerated
            // first and holding device X, and user 1 nicknamed B, GetUserInfo("B", "X") returns
            // user 0.
            bool bRetVal = false;
            cUserInfo = null;

            foreach (string key in _userList.Keys)
            {
                UserInfo userInfo = _userList[key];

                if (userInfo.strNickName.Equals(strNickname))
                {
                    cUserInfo = userInfo;
                    bRetVal = true;
                    return bRetVal;
                }
                else
                {

                    foreach (string str in userInfo.strDeviceNo)
                    {
                        if (str.Equals(strDeviceNo))
                        {
                            cUserInfo = userInfo;
                            bRetVal = true;
                            return bRetVal;
                        }
                    }

                }
            }

            return bRetVal;
        }

        /// <summary>
        /// ユーザの数を取得
        /// </summary>
        /// <returns>取得したユーザ数</returns>
        public int GetUserCount()
        {
            return _userList.Count;
        }

        /// <summary>
        /// IDから対応するユーザー情報のIndexを取得
        /// </summary>
        /// <param name="strNickname"></param>
        /// <returns>該当なしの場合：-1、それ以外の場合はIndex情報が返却</returns>
        public int GetUserID(string strNickname)
        {
            // Returns, as an int, the key of the first user with this nickname. That is also the
            // index that GetUserInfo(int) and DeleteUserInfo(int) accept, and it changes when an
            // earlier user is deleted.
            int iUserID = -1;
            int iCount = 0;
            foreach (string key in _userList.Keys)
            {
                iCount = int.Parse(key);
                UserInfo userInfo = _userList[key];
                if (userInfo.strNickName.Equals(strNickname))
                {
                    iUserID = int.Parse(key);
                    break;
                }
            }

            return iUserID;
        }

        /// <summary>
        /// ユーザ情報を追加
        /// </summary>
        /// <param name="cUserinfo">ユーザ情報</param>
        public bool AddUser(UserInfo cUserinfo, string strCurrentSD)
        {
            bool bRetVal = false;

            // Taken before the duplicate check, so two threads cannot both add the same nickname.
            // Every return inside try still releases it in finally.
            _semaphoreUserInfo.WaitOne();

            try
            {

                string strNickName = cUserinfo.strNickName;
                string strDataPath = cUserinfo.strDataPath;
                int iActiveNo = cUserinfo.iActiveDeviceNo;
                // パスが変更になっているかどうかのチェック
                foreach (string key in _userList.Keys)
                {
                    UserInfo userInfo = _userList[key];
                    // A nickname that is already present only updates the stored user's data path
                    // (when the new one is not null) and active device index. The other fields of
                    // cUserinfo are ignored and no map data is copied.
                    if (userInfo.strNickName.Equals(strNickName)) // もし愛称が一致した場合
                    {
                        // 既に追加してあるユーザー情報ならパスを更新する
                        if (strDataPath != null)
                        {
                            userInfo.strDataPath = strDataPath;
                        }
                        userInfo.iActiveDeviceNo = iActiveNo;
                        bRetVal = WriteFile();
                        return bRetVal;
                    }
                }

                // 更新
                int iCount = _userList.Count;
                // The new key equals the current count, for example "2" when two users exist,
                // which keeps the keys contiguous.
                string str = iCount.ToString();

                _userList.Add(str, cUserinfo);

                // ナビ情報のコピー
                if (cUserinfo.strNickName != null && cUserinfo.strDataPath != null)
                {
                    // This runs after the Add because CopyNaviInfo finds the user by nickname in
                    // _userList.
                    CopyNaviInfo(cUserinfo.strNickName, strCurrentSD);
                }

                // ユーザー情報ファイルに書き込みを行う
                bRetVal = WriteFile();
            }
            finally
            {
                _semaphoreUserInfo.Release();
            }

            return bRetVal;
        }

        // UserInfo更新関数
        public bool UpdateUserInfo(UserInfo cUserinfo)
        {
            // Replaces the whole stored object of the user with the same nickname. If no nickname
            // matches, nothing is written and false is returned.
            _semaphoreUserInfo.WaitOne();

            bool bRetVal = false;
            try
            {

                // パスが変更になっているかどうかのチェック
                foreach (string key in _userList.Keys)
                {
                    UserInfo userInfo = _userList[key];

                    if (userInfo.strNickName.Equals(cUserinfo.strNickName)) // もし愛称が一致した場合
                    {
                        _userList[key] = cUserinfo;
                        bRetVal = WriteFile();
                        // Returning right after the replacement means the loop over Keys never
                        // continues after the dictionary has changed.
                        return bRetVal;
                    }
                }

            }
            finally
            {
                _semaphoreUserInfo.Release();
            }

            return bRetVal;
        }

	    /// <summary>
	    /// 指定した番号のユーザー情報を取得する
	    /// </summary>
	    /// <param name="iNumber">ユーザーの番号</param>
	    /// <returns>True:存在している False:存在していない</returns>
	    public bool GetUserInfo(int iNumber, ref UserInfo cUserInfo)
        {
            bool bRetVal = false;
            cUserInfo = null;

            try
            {
                // A missing key makes the indexer throw KeyNotFoundException, which is logged
                // below and turned into false; this needs the logger to be initialized.
                UserInfo userInfo = _userList[iNumber.ToString()];

                if (null != userInfo)
                {
                    cUserInfo = userInfo;
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                NaviStudioLog.LogWriter().Error("error", e);
            }

            return bRetVal;
        }

        /// <summary>
        /// Login中のユーザー情報にtrueをセットする
        /// </summary>
        /// <param name="strDeviceNo"></param>
        public bool CheckLogInUser(string strDeviceNo)
        {
            // Sets isLoginUser on every user: true where the active device number equals
            // strDeviceNo, false elsewhere. Several users can end up marked, and the flag is kept
            // only in memory because WriteFile does not write it.
            _semaphoreUserInfo.WaitOne();
            bool bRetVal = false;
            try
            {
                foreach (string key in _userList.Keys)
                {
                    UserInfo userInfo = _userList[key];
                    // An iActiveDeviceNo outside the device list makes ArrayList throw
                    // ArgumentOutOfRangeException; the finally block still releases the semaphore.
                    string strLoginDeviceNo = userInfo.strDeviceNo[userInfo.iActiveDeviceNo].ToString();

                    if (strLoginDeviceNo.Equals(strDeviceNo))
                    {
                        bRetVal = true;
                        userInfo.isLoginUser = true;
                    }
                    else
                    {
                        userInfo.isLoginUser = false;
                    }

                }
            }
            finally
            {
                _semaphoreUserInfo.Release();
            }
            return bRetVal;
        }

        /// <summary>
        /// ユーザー情報を消去する
        /// </summary>
        /// <param name="strDeviceNo"></param>
        public void DeleteUserInfo(string strDeviceNo)
        {
            // Only each user's active device number is compared here, unlike GetUserInfo, which
            // also matches inactive ones. Only the first matching user is removed.
            foreach (string key in _userList.Keys)
            {
                UserInfo userInfo = _userList[key];
                string strLoginDeviceNo = userInfo.strDeviceNo[userInfo.iActiveDeviceNo].ToString();

                if (strLoginDeviceNo.Equals(strDeviceNo))
                {
                    _userList.Remove(key);
                    // The remaining users are re-added with keys 0, 1, ... in enumeration order,
                    // so deleting key 1 of three users leaves keys 0 and 1.
                    int iIndex = 0;
                    Dictionary<string, UserInfo> newUserList = new Dictionary<string, UserInfo>();
                    foreach (string userKey in _userList.Keys)
                    {
                        newUserList.Add(iIndex.ToString(), _userList[userKey]);
                        iIndex++;
                    }
                    _userList = newUserList;
                    WriteFile(); // ファイル書き込みに失敗しても処理継続
                    // Leaving at once keeps the outer loop from continuing over a dictionary that
                    // Remove has changed and that has just been replaced.
                    break;
                }
            }
        }

        /// <summary>
        /// ユーザ情報を選択(インデックス指定)
        /// </summary>
        /// <param name="userID">ユーザーのインデックス情報</param>
        public void DeleteUserInfo(int userID)
        {
            _semaphoreUserInfo.WaitOne();
            try
            {
                string strIndex = userID.ToString();
                // Remove returns false rather than throwing for an unknown index, so the list is
                // still rebuilt and the file rewritten unchanged. Any exception in this block is
                // swallowed.
                _userList.Remove(strIndex);
                // 削除計する
                Dictionary<string, UserInfo> tempList = new Dictionary<string, UserInfo>();
                // 削除後の状態に再構築する
                int count = 0;
                foreach (string key in _userList.Keys)
                {
                    UserInfo userInfo = _userList[key];
                    if (null != userInfo)
                    {
                        tempList.Add(count.ToString(), userInfo);
                        count++;
                    }
                }
                // IDs taken from GetUserID before this call may now name a different user.
                _userList = tempList;
                WriteFile();
            }
            catch (Exception)
            { }
            finally
            {
                _semaphoreUserInfo.Release();
            }
        }

        /// <summary>
        /// ユーザ情報のリストを取得
        /// </summary>
        public List<UserInfo> GetUserList()
        {
            // The list is new but holds the same UserInfo objects. Changing one changes the
            // manager's data in memory, though not the file until a later write.
            List<UserInfo> userList = new List<UserInfo>();

            foreach (string key in _userList.Keys)
            {
                UserInfo userInfo = _userList[key];
                userList.Add(userInfo);
            }

            return userList;
        }

        public void SetNaviInfo(string strNickName, ref PairingInfo cPairingInfo)
        {
            // 指定した愛称が存在している場合
            UserInfo cUserinfo = null;
            // The result is not checked, so an unknown nickname leaves cUserinfo null and the next
            // lines throw NullReferenceException. strUserAgent keeps the empty string set by the
            // PairingInfo constructor.
            GetUserInfo(strNickName, null, ref cUserinfo);
            cPairingInfo = new PairingInfo();
            cPairingInfo.uiLongitude = cUserinfo.uiLongitude;
            cPairingInfo.uiLatitude = cUserinfo.uiLatitude;
            cPairingInfo.uiMapVersion = cUserinfo.uiMapVersion;
            cPairingInfo.uiVICSYear = cUserinfo.uiMapYear;
        }

        /// <summary>
        /// UserInfoを取得する
        /// </summary>
        /// <param name="iID"></param>
        /// <returns></returns>
        public UserInfo GetUserInfoByID(int iID)
        {
            UserInfo cUserInfo = null;
            if (false == GetUserInfo(iID, ref cUserInfo))
            {
                // An unknown ID ends in a plain Exception with no message, after GetUserInfo(int)
                // has already logged the KeyNotFoundException.
                throw new Exception();
            }

            return cUserInfo;
        }

		/// <summary>
		/// ユーザー情報を取得する
		/// </summary>
		private void ReadFile()
		{
			// Reading and writing both use ASCII, so any non-ASCII character, such as one in a
			// Japanese nickname, is stored and read back as '?'.
			String strUserFileName = StaticCommon.NaviInfoFullPath + UserDataFileName;

			//ユーザー情報ファイルが存在しない場合、終了
			if (false == File.Exists(strUserFileName))
			{
				// A missing file means an empty list, not an error.
				return;
			}

			// ファイル情報の開示
			byte[] bReadData;
			// ファイルを開く
            using (FileStream FS = new FileStream(strUserFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // ファイルサイズ分のデータ領域を確保する
                bReadData = new byte[FS.Length];
                // ファイルを読み込む
                FS.Read(bReadData, 0, (int)FS.Length);
                // ファイルを閉じる
            }
			// Stringに変換する
			string strUserInfo = System.Text.Encoding.ASCII.GetString(bReadData);

			//解析し格納する
			try
			{
				// 解析する
				AnalyzeUserInfo(strUserInfo);
			}
			catch (Exception e)
			{
				// エラーが発生したら、ファイルを削除し終了する
				File.Delete(strUserFileName);
				// The file has already been deleted when the exception leaves, so the next
				// construction starts with an empty list. Users parsed before the error are lost
				// along with this instance.
				throw e;
			}
		}

		/// <summary>
		/// ユーザー情報ファイルに書き出しをする
		/// </summary>
		/// <returns>Trueならば、成功Falseなら失敗</returns>
		private bool WriteFile()
		{
			// 格納データ文字列
			string strStoreString = "Version:3.0\n";

			// ユーザー数分データを取得する
			foreach (string str in _userList.Keys)
			{
				// Each user becomes one line of comma-terminated fields. In order these are
				// nickname, devicenum=N, activedevice=M, the N device numbers, data path,
				// application code, user agent, serial key, device name, the two location codes,
				// map version and map year. Example with one device and no path:
				// Car,devicenum=1,activedevice=0,D1, ,0,UA,S,N,0,0,0,0, followed by a newline.
				UserInfo userinfo = null;
				GetUserInfo(int.Parse(str), ref userinfo);
				// 愛称情報を格納する
				strStoreString += userinfo.strNickName + strInterval;
				// 機器番号数
				strStoreString += "devicenum=" + userinfo.iDeviceNoCount + strInterval;
				// 現在有効な機器番号
				strStoreString += "activedevice=" + userinfo.iActiveDeviceNo + strInterval;
				// 機器番号情報を格納する
				int Count = userinfo.strDeviceNo.Count;
				for (int i = 0; i < Count; i++)
				{
					strStoreString += userinfo.strDeviceNo[i] + strInterval;
				}
				// データパス
				if (null != userinfo.strDataPath && 0 < userinfo.strDataPath.Length)
				{
					string strNaviPath;


					// NaviStudioのインストールパスを取得
					if (null == System.Windows.Application.Current.Resources["NaviInstallDir"])
					{
						continue;
					}

					// NaviInstallDir is read from the WPF application's resources, so
					// Application.Current must exist when a user with a data path is written.
					string strInstallPath = System.Windows.Application.Current.Resources["NaviInstallDir"].ToString();
					NaviStudioLog.LogWriter().Info(string.Format("StaticCommon.cs, ~MakePairingInfo_2()--strInstallPath:{0}", strInstallPath));

					FileInfo naviInstallPath = new FileInfo(strInstallPath);

					if (null == naviInstallPath.Directory)
					{
						continue;
					}

					// NaviStudioのインストールパスから一つ上のディレクトリ（Slot）を取得
					DirectoryInfo directoryInfo = naviInstallPath.Directory.Parent;
					NaviStudioLog.LogWriter().Info(string.Format("StaticCommon.cs, ~MakePairingInfo_2()--directoryInfo:{0}", directoryInfo));

					if (null == directoryInfo)
					{
						continue;
					}

					// 書き込み対象のディレクトリのパスを作成
					strNaviPath = directoryInfo.FullName + "\\datalink\\" + userinfo.strDataPath;
					// Example: NaviInstallDir C:\A\B\app.exe gives Directory C:\A\B and Parent
					// C:\A, so the written path is C:\A\datalink\ followed by strDataPath.
					strStoreString += strNaviPath + strInterval;
				}
				else
				{
					strStoreString += " " + strInterval;
				}

				// Strings here are written without escaping, so a comma or newline inside any of
				// them shifts every later field when the file is parsed back.
				strStoreString += userinfo.uiaplcode + strInterval;

				strStoreString += userinfo.strUserAgent + strInterval;

				// SIRIAL_KEY情報を保存
				strStoreString += userinfo.strSerial_key + strInterval;

				// メーカ名,製品名格納
				strStoreString += userinfo.strdevice_name + strInterval;

				// ユーザーが指定した都道府県コード
				strStoreString += userinfo.uiLongitude + strInterval;
				// ユーザーが指定した市町村コード
				strStoreString += userinfo.uiLatitude + strInterval;
				// マップバージョン
				strStoreString += userinfo.uiMapVersion + strInterval;
				// VICS年度
				strStoreString += userinfo.uiMapYear + strInterval;

				// 改行する
				strStoreString += "\n";
			}

			// データバイト列に変換する
			byte[] bWriteData = System.Text.Encoding.ASCII.GetBytes(strStoreString);

			// ユーザー情報ファイルのフルパス名
			string  strUserFileName = StaticCommon.NaviInfoFullPath + UserDataFileName;
			// FileMode.Create replaces the file with the new content. On failure the error is
			// logged and false is returned, while the in-memory list keeps the change, so memory
			// and file then differ.
			try
			{
				// ファイルを書き出し用に開く
                using (FileStream FS = new FileStream(strUserFileName, FileMode.Create, FileAccess.Write))
                {
                    // ファイルに書き込む
                    FS.Write(bWriteData, 0, bWriteData.Length);
                    // ファイルを閉じる
                }
			}
			catch (Exception e)
			{
				// エラー
				NaviStudioLog.LogWriter().Error("ユーザー情報保存エラー", e);
				return false;
			}

			return true;
		}

        /// <summary>
        /// ユーザー情報を解析して、ユーザー構造体に登録する
        /// </summary>
        /// <param name="strUserInfo">ユーザー情報</param>
        private void AnalyzeUserInfo(string strUserInfo)
        {
            // 先頭にVersionの行があるので、その行はスキップする
            int iPos = strUserInfo.IndexOf("\n", 0);

            // 残りを再度代入する
            strUserInfo = strUserInfo.Substring(iPos + 1);
            int iUserCount = 0;

            bool bEndFlag = false;

            // Each pass consumes one line. A record that lacks a later field is dropped by
            // continue, and the loop keeps going until the text after the last newline has been
            // processed.
            while (!bEndFlag)
            {
                UserInfo cUserInfo = new UserInfo();

                // 改行位置を取り出す
                iPos = strUserInfo.IndexOf("\n", 0);
                // 改行がなければ終了、改行位置で文字列を区分けする
                string strUserRecord;
                if (iPos != -1)
                {
                    strUserRecord = strUserInfo.Substring(0, iPos + 1);
                    // 1 行分は削除しておく
                    strUserInfo = strUserInfo.Substring(iPos + 1);
                }
                else
                {
                    strUserRecord = strUserInfo;
                    // The piece after the final newline is normally empty. Its first field lookup
                    // then fails, and continue ends the loop because bEndFlag is already set.
                    bEndFlag = true;
                }

                int iPos2;
                string strData = "";

                // デバイス名を切り出す
                if (GetItemFromString(strUserRecord, 1, ref strData, ",") != true)
                {
                    continue;
                }
                cUserInfo.strNickName = strData;

                // Position of the "devicenum=N" field. Records without "devicenum" get one device and
                // the offset drops to 1, so every later position is one lower.
                iUserCount = 2;

                // バージョン判定
                iPos2 = strUserRecord.IndexOf("=", 0);

                string versionCheck = "devicenum";
                // The else-if branch parses the strData set by this call. && evaluates the call
                // only when the record contains devicenum and has an = past its first character;
                // otherwise strData still holds the nickname.
                if (true == strUserRecord.Contains(versionCheck) && iPos2 != -1 && iPos2 != 0 &&
                    false == GetItemFromString(strUserRecord, iUserCount, ref strData, ",") )
                {
                    continue;
                }
                else if(true == strUserRecord.Contains(versionCheck))
                {
                    // 機器番号の個数を格納する
                    cUserInfo.iDeviceNoCount = int.Parse(strData.Substring(strData.IndexOf("=") + 1));

                    // 現在有効な機器番号部分を切り出す
                    if (GetItemFromString(strUserRecord, iUserCount + 1, ref strData, ",") != true)
                    {
                        continue;
                    }

                    // 機器番号格納
                    cUserInfo.iActiveDeviceNo = int.Parse(strData.Substring(strData.IndexOf("=") + 1));
                }
                else
                {
                    // ひとつ前のバージョンの場合の処置
                    cUserInfo.iDeviceNoCount = 1;

                    // 現在有効な機器番号部分を切り出す
                    GetItemFromString(strUserRecord, iUserCount, ref strData, ",");

                    // 機器番号格納
                    cUserInfo.iActiveDeviceNo = int.Parse(strData.Substring(strData.IndexOf("=") + 1));
                    iUserCount--;
                }

                bool isBreak = false;

                // Layout for the current format with N devices: fields 4 to 3+N are device
                // numbers, then come the path at 4+N, application code at 5+N, user agent at 6+N,
                // serial key at 7+N, device name at 8+N, and the four numbers at 9+N to 12+N. The
                // old format shifts each of these down by one.
                for (int i = 0; i < cUserInfo.iDeviceNoCount; i++)
                {
                    if (GetItemFromString(strUserRecord, iUserCount + 2 + i, ref strData, ",") != true)
                    {
                        // While文を抜ける処理
                        isBreak = true;
                    }

                    // 機器番号部分を格納する
                    cUserInfo.strDeviceNo.Add(strData);
                }

                // A missing device number ends parsing of the whole file, not only this record;
                // users already added stay in the list.
                if (isBreak == true)
                {
                    break;
                }

                // ナビ情報のパスを格納する
                if (GetItemFromString(strUserRecord, iUserCount + 2 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                {
                    continue;
                }
                // WriteFile writes an empty path as " ".
                string strDataPath = strData.Trim();

                // APLコードを格納する
                if (false == GetItemFromString(strUserRecord, iUserCount + 3 + cUserInfo.iDeviceNoCount, ref strData, ","))
                {
                    continue;
                }
				// Unlike a missing field, which only drops the record, a field that is present but
				// not a number throws FormatException, and ReadFile then deletes the file.
				cUserInfo.uiaplcode = Convert.ToUInt32(strData.Trim());


                //UserAgent
                if (GetItemFromString(strUserRecord, iUserCount + 4 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                {
                    continue;
                }
                cUserInfo.strUserAgent = strData.ToString();

                // SIRIAL_KEY情報の切り出し
                if (GetItemFromString(strUserRecord, iUserCount + 5 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                {
                    continue;
                }
                cUserInfo.strSerial_key = strData;

                // メーカ名,製品名切り出し
                if (GetItemFromString(strUserRecord, iUserCount + 6 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                {
                    continue;
                }
                cUserInfo.strdevice_name = strData;

                // DataLink情報が存在しない端末用に切り替え
                if (1 == cUserInfo.iDeviceNoCount)
                {
                    // For a one-device record whose device name equals one of these exact strings,
                    // the path read from the file is discarded and strDataPath stays null.
                    // WriteFile later writes that null as a blank field.
                    if (strData == "005:0A0010" ||
                        strData == "005:0A0011" ||
                        strData == "005:0A0012" ||
                        strData == "013:80062A" ||
                        strData == "013:80062B" ||
                        strData == "005:0A0020" ||
                        strData == "017:720012" ||
                        strData == "009:9C0018" ||
                        strData == "009:9C0019" ||
                        strData == "009:9E0018" ||
                        strData == "013:800624" ||
                        strData == "013:800625" ||
                        strData == "013:800628" ||
                        strData == "013:800629" ||
                        strData == "013:80062C" ||
                        strData == "021:980012" ||
                        strData == "049:A20022" ||
                        strData == "053:A40010" ||
                        strData == "053:A40011")
                    {
                        cUserInfo.strDataPath = null;
                    }
                    else
                    {
                        // データパスを格納
                        cUserInfo.strDataPath = strDataPath;
                    }          
                }
                else
                {
                    // データパスを格納
                    cUserInfo.strDataPath = strDataPath;
                }

                // Only current-format records carry the four trailing numbers; old-format records
                // get zeros.
                if (iUserCount == 2)
                {
                    // ユーザーが指定した都道府県コード
                    if (GetItemFromString(strUserRecord, iUserCount + 7 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                    {
                        continue;
                    }
                    cUserInfo.uiLongitude = GetUIntFromString(strData);
                    // ユーザーが指定した市町村コード
                    if (GetItemFromString(strUserRecord, iUserCount + 8 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                    {
                        continue;
                    }
                    cUserInfo.uiLatitude = GetUIntFromString(strData);
                    // マップバージョン
                    if (GetItemFromString(strUserRecord, iUserCount + 9 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                    {
                        continue;
                    }
                    cUserInfo.uiMapVersion = GetUIntFromString(strData);
                    // VICS年度
                    if (GetItemFromString(strUserRecord, iUserCount + 10 + cUserInfo.iDeviceNoCount, ref strData, ",") != true)
                    {
                        continue;
                    }
                    cUserInfo.uiMapYear = GetUIntFromString(strData);
                }
                else
                {
                    // ユーザーが指定した都道府県コード
                    cUserInfo.uiLongitude = 0;
                    // ユーザーが指定した市町村コード
                    cUserInfo.uiLatitude = 0;
                    // マップバージョン
                    cUserInfo.uiMapVersion = 0;
                    // VICS年度
                    cUserInfo.uiMapYear = 0;
                }

                // Keys come from the count, so dropped records leave no gap: three lines with the
                // second one dropped give keys 0 and 1.
                _userList.Add(_userList.Count.ToString(), cUserInfo);
            }
        }

        /// <summary>
        /// 指定したインデックスの文字列をフィールドから取得する
        /// </summary>
        /// <param name="strInData">入力データ</param>
        /// <param name="iIndex">指定番目</param>
        /// <param name="strItem">出力データ</param>
        /// <param name="cSep">区切り文字</param>
        /// <returns>正常終了かどうか？ True:正常終了 False:異常終了</returns>
        public bool GetItemFromString(string strInData, int iIndex, ref string strItem, string cSep)
        {
            // 出力データ初期化
            strItem = null;

            // 区切り文字数
            int iSepCount = 0;
            // 入力データコピー
            string strTemp = strInData;
            // 文字数
            int iCount = strInData.Length;

            // 区切り文字数をカウント
            for (int i = 0; i < iCount; i++)
            {
                // Fields are counted from 1. Only a one-character cSep can match, because each
                // character is compared on its own. With "a,b,c," and ",", index 1 gives "a", 2
                // gives "b", 3 gives "c", and 4 returns false. An empty field gives "".
                if (strInData.Substring(i, 1).Equals(cSep))
                {
                    iSepCount++;
                    if (iIndex == iSepCount)
                        break;
                }
            }

            // 指定したインデックスがない場合判定
            if (iSepCount < iIndex)
            {
                // A last field with no separator after it cannot be read: for "a,b", index 2 finds
                // only one separator and returns false.
                return false;
            }

            // インデックスが1以上の場合
            if (0 < iIndex)
            {
                // iStart ends on the separator before the wanted field, or stays 0 for field 1,
                // which has none.
                int iStart = 0;
                int iSCount = 0;

                // 指定したインデックスの文字列先頭のインデックスを取得する 
                for (int i = 0; i < iCount; i++)
                {
                    if (strInData.Substring(i, 1).Equals(cSep))
                    {
                        iSCount++;
                        if ((iIndex - 1) == iSCount)
                        {
                            iStart = i;
                            break;
                        }
                    }
                }

                // 指定したインデックスの文字列末尾のインデックスを取得する 
                for (int i = iStart + 1; i < iCount; i++)
                {
                    if (strTemp.Substring(i, 1).Equals(cSep))
                    {
                        // strTemp is cut at the field's closing separator, so the slice below runs
                        // from iStart up to that point.
                        strTemp = strTemp.Remove(i, (strTemp.Length - i));
                        break;
                    }
                }

                // 文字列の開始から末尾までを切り出して、出力データにコピーする
                if (0 < strTemp.Substring(iStart, strTemp.Length - iStart).Length)
                {
                    // For fields after the first, the slice begins on a separator, which
                    // Substring(cSep.Length) drops. Trace for "a,b,c," with index 2: iStart is 1,
                    // strTemp becomes "a,b", the slice is ",b" and the result is "b".
                    strItem = strTemp.Substring(iStart, strTemp.Length - iStart).Substring((1 < iIndex) ? cSep.Length : 0);

                    if (0 == strItem.CompareTo(","))
                    {
                        strItem = " ";
                    }
                    else
                    {
                        // Any comma left in the item becomes a space; with another separator
                        // character, commas inside a field are also replaced.
                        strItem = strItem.Replace( ",", " ");
                    }
                }
            }
            else
            {
                // 末尾文字列取得
                if (0 == iIndex)
                {
                    // 終端文字列位置を取得
                    for (int i = 0; i < iCount; i++)
                    {
                        // Index 0 returns the text before the first separator, or the whole string
                        // when there is none. It always succeeds, even for an empty string.
                        if (strInData.Substring(i, 1).Equals(cSep))
                        {
                            strTemp = strTemp.Remove(i, (strTemp.Length - i));
                            break;
                        }
                    }

                    strItem = strTemp;

                    if (0 == strItem.CompareTo(","))
                    {
                        strItem = " ";
                    }
                    else
                    {
                        strItem = strItem.Replace(",", " ");
                    }
                }
                // 指定したインデックスの文字列先頭のインデックスを取得する
                else
                {
                    strTemp = strTemp.Remove(0, cSep.Length);
                    int iStart = 0;
                    int iSCount = 0;

                    // 指定したインデックスの文字列先頭のインデックスを取得する 
                    for (int i = 0; i < iCount; i++)
                    {
                        if (strInData.Substring(i, 1).Equals(cSep))
                        {
                            iSCount++;
                            if ((iIndex - 1) == iSCount)
                            {
                                iStart = i;
                                break;
                            }
                        }
                    }

                    // 指定したインデックスの文字列末尾のインデックスを取得する 
                    for (int i = iStart + 1; i < iCount; i++)
                    {
                        if (strTemp.Substring(i, 1).Equals(cSep))
                        {
                            strTemp = strTemp.Remove(i, (strTemp.Length - i));
                            break;
                        }
                    }

                    // 文字列の開始から末尾までを切り出して、出力データにコピーする
                    if (0 < strTemp.Substring(iStart, strTemp.Length - iStart).Length)
                    {
                        strItem = strTemp.Substring(iStart, strTemp.Length - iStart);

                        if (0 == strItem.CompareTo(","))
                        {
                            strItem = " ";
                        }
                        else
                        {
                            strItem = strItem.Replace(",", " ");
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 地図属性情報のデータ用のディレクトリをコピーする
        /// </summary>
        /// <returns>正常終了した場合には、TRUEが返却される</returns>
        public bool CopyNaviInfo(string strNickName, string strCurrentSD)
        {
            // Returns true whenever the nickname is found, even when the target folder does not
            // exist and nothing is copied.
            bool bRetVal = false;

            UserInfo cUserinfo = null;
            // ユーザーリストから対象のユーザーを抽出
            if (GetUserInfo(strNickName, null, ref cUserinfo))
            {
                // 該当するユーザーが見つかった場合には実施
                bRetVal = true;
            }
            else
            {
                // コピー元のデータパスが存在しない場合には
                bRetVal = false;
                return bRetVal;
            }

            // Needs the NaviInstallDir application resource; a missing resource makes ToString
            // throw NullReferenceException.
            FileInfo naviInstallPath = new FileInfo(System.Windows.Application.Current.Resources["NaviInstallDir"].ToString());
            // NaviStudioのインストールパスから一つ上のディレクトリ（Slot）を取得
            DirectoryInfo navistudio5 = naviInstallPath.Directory.Parent;

            // 変数の設定
            string strDeviceNo = cUserinfo.strDeviceNo[cUserinfo.iActiveDeviceNo].ToString();
            // The source is the folder under NaviInfoFullPath named after the user's active device
            // number.
            string strDirectorySrc = StaticCommon.NaviInfoFullPath + strDeviceNo;
            string strTargetDisk = navistudio5.Root.ToString();
            // The target is the drive root of the install directory's parent plus strDataPath. For
            // NaviInstallDir D:\Slot\App\x.exe the parent is D:\Slot and its root is D:\, which
            // gives D:\ followed by the data path.
            string strTargetDir = strTargetDisk + cUserinfo.strDataPath;
            string strFullDataLnkAF = strTargetDir + "\\" + "AFFileList.EXE41";

            // コピー先のディレクトリに同端末情報が存在する場合、コピーする
            if (Directory.Exists(strTargetDir))
            {
                // 地図属性情報のファイルのみをコピーする
                GetAndCopyFileInfo(strDirectorySrc, strTargetDir);

                // 地図属性情報なしのAFFileListについての処理
                // PNAV_MAPのみ
                NaviStudioLog.LogWriter().Info("PNAV_MAP && if exist EXE41");
                // The conversion runs only when AFFileList.EXE41 exists, but it then covers every
                // file in the target whose name ends in EXE41.
                if (System.IO.File.Exists(strFullDataLnkAF) == true)
                {
                    NaviStudioLog.LogWriter().Info("PNAV_MAP && if exist true");

                    string[] strTargetFile = Directory.GetFiles(strTargetDir, "*EXE41");

                    foreach (string str in strTargetFile)
                    {
                        // ファイルネーム取得
                        string strFileName = Path.GetFileName(str);

                        // EXE41をDATに変換する
                        File.Copy(str, strTargetDir + "\\" + Path.GetFileNameWithoutExtension(strFileName) + ".DAT", true);
                        // Each file is first copied under its base name with .DAT, overwriting any
                        // existing file, and only then deleted; AFFileList.EXE41 becomes
                        // AFFileList.DAT.
                        File.Delete(str);
                    }
                }
            }
            else
            {
                NaviStudioLog.LogWriter().Error("コピー先のフォルダが見当たりません");
            }

            NaviStudioLog.LogWriter().Info(string.Format("UserInfoManager.cs, CopyNaviInfo():Finish return->bRetVal:{0}", bRetVal));
            return bRetVal;
        }
    }

}
