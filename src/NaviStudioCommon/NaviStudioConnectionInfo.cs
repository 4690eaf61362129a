/*
 * Builds the raw HTTP POST text sent to each server site. One shared instance, made on the first
 * Instance call, loads a format table for the URI_PARAM values and then reads one URL per site
 * from "PostParm/<site>.txt". A caller first stores pending values with one or more Set…Parameter
 * methods, then calls CreatePostData or CreatePostDataMultipart. Those prepend a header measured
 * from the pending values and then clear them. Values pile up across Set calls until that clear,
 * so two Set methods called before one Create send the union of both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;

namespace NaviStudioCommon
{

    // 通信時URL パラメータコントローラ クラス
    // 通信時URLの基幹部分とパラメータを保持するクラス
    public class NaviStudioConnectionInfo
    {
        static NaviStudioConnectionInfo _Instance;
        /// <summary>
        /// Created by the first call and reused by every later one, so all callers share the
        /// pending values and the site table.
        /// </summary>
        static public NaviStudioConnectionInfo Instance()
        {
            if (_Instance == null)
                _Instance = new NaviStudioConnectionInfo();
            return _Instance;
        }

        /// <summary>
        /// The format table is filled before the site files are read, because the file reader looks
        /// up each listed name in it.
        /// </summary>
        private NaviStudioConnectionInfo()
        {
            _ConnectionDataList = new Dictionary<SITE_LIST, ConnectionData>();
            _ParameterFormatList = new Dictionary<URI_PARAM, ParameterFormat>();
            _ParameterData = new Dictionary<URI_PARAM, string>();
            _VariableParamList = new Dictionary<string, string>();
            InitParameterFormatList();
            InitConnectionData();
        }

        public string GetSimpleURI(SITE_LIST eSite)
        {
            // Throws KeyNotFoundException for a site with no entry. After a failed file read, each
            // site maps to an empty URL.
            return _ConnectionDataList[eSite].Url;
        }

        // 事前登録状態照会データ作成
        public bool SetReserveParameter(string strUserAgent, string strDeviceNo, byte byKind, byte byKindDetail, uint nYear)
        {
            string strCCIDDisplay = "DEFAULT";
            // Only a seven-character device number is reformatted; anything else sends "DEFAULT".
            // int.Parse throws on text such as "12a4567". "0012345" parses to 12345 and prints
            // back as "0012345" through D7.
            if(!string.IsNullOrEmpty(strDeviceNo) && (7 == strDeviceNo.Length))
            {
                strCCIDDisplay = int.Parse(strDeviceNo).ToString("D7");
            }
            SetParameterStr(URI_PARAM.USER_AGENT, strUserAgent);
            SetParameterBYTE(URI_PARAM.CC_KIND, byKind);
            SetParameterBYTE(URI_PARAM.CC_KIND_DETAIL, byKindDetail);
            SetParameterUINT(URI_PARAM.YEAR, nYear, 0);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strCCIDDisplay);

            return true;
        }
        // DL完了通知データ作成
        public void SetDownloadEndParameter(uint uCCID, string strDeviceNo, List<CompleteNotifyData> lstNotifyData)
        {
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            // Precondition: the list has at least one item, because item 0 supplies the kind, the
            // detail kind and the map version. Count only sets how many copies of the kind are
            // sent.
            SetParameterBYTE_Cnt(URI_PARAM.CC_KIND, lstNotifyData[0].byDataKind, (uint)lstNotifyData.Count);
            SetParameterBYTE_Cnt(URI_PARAM.CC_KIND_DETAIL, lstNotifyData[0].byDataKindDetail, (uint)lstNotifyData.Count);
            SetParameterUINT(URI_PARAM.MAP_VER, lstNotifyData[0].unMapVer, 0);

            // No は7桁に0埋めする
            int iMakeDeviceNo;
            string strCCIDDisplay = "DEFAULT";
            if (!string.IsNullOrEmpty(strDeviceNo) && (7 == strDeviceNo.Length))
            {
                // Unlike SetReserveParameter, this uses TryParse. A seven-character value that is
                // not a number leaves 0 and sends "0000000" instead of throwing.
                Int32.TryParse(strDeviceNo, out iMakeDeviceNo);
                strCCIDDisplay = iMakeDeviceNo.ToString("D7");
            }
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strCCIDDisplay);
        }

        // DLリスト作成
        public bool SetDownloadListParameter(uint uCCID, string strDeviceNo, DownloadListParam cDLParam)
        {
            // CC_ID carries only the upper 16 bits of the CCID, as SetParameterCCIDHead extracts
            // them.
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterBYTE(URI_PARAM.CC_KIND, cDLParam.byCC_KIND);
            SetParameterBYTE(URI_PARAM.CC_KIND_DETAIL, cDLParam.byCC_KIND_DETAIL);
            // MAP_VER goes through SetParameterMapVer, not SetParameterUINT, so it is printed from
            // the top byte of the value.
            SetParameterMapVer(URI_PARAM.MAP_VER, cDLParam.unMapVer);
            SetParameterUINT(URI_PARAM.NATION, cDLParam.unNation, 0);
            // The device number is sent as given here, without the seven-character check that the
            // reserve and download-end builders apply.
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);

            return true;
        }

        // ファイルダウンロードパラメータ作成
        public bool SetConfURLDownloadParameter(uint uCCID, string strDeviceNo, byte byDataKind, byte byDetailDataKind, string strVersionInfo)
        {
            // A count of 1 makes SetParameterDataVersion_Cnt send the version string once, with no
            // separator.
            const uint uVALID = 1;
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterBYTE(URI_PARAM.CC_KIND, byDataKind);
            SetParameterBYTE(URI_PARAM.CC_KIND_DETAIL, byDetailDataKind);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);
            SetParameterDataVersion_Cnt(URI_PARAM.DATA_VER, strVersionInfo, uVALID);

            return true;
        }

        // 通信量取得設定
        public void SetSpeedURLParameter(uint uSpeed)
        {

            // 0xFFFFFFFF is passed as the invalid value, so that speed is sent as 0.
            SetParameterUINT(URI_PARAM.SPEED, uSpeed, 0xFFFFFFFF);
        }

        // 回線品質通知
        public void SetNotifySpeedOfLine(uint uCCID, string strDeviceNo, uint uSpeed)
        {
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterUINT(URI_PARAM.SPEED, uSpeed, 0xFFFFFFFF);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);
        }

        // 閾値情報通知
        public void SetThresholdParameter(uint uCCID, string strDeviceNo)
        {
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);
        }

        // ログインパラメータ作成
        public bool SetLogInParameter(string strNickName, string strPassword, uint uCCID, string strDeviceNo)
        {
            SetParameterStr(URI_PARAM.NICK_NAME, strNickName);  
            SetParameterStr(URI_PARAM.PASSWORD, strPassword);  
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);

            return true;
        }

        // 第3者認証要求
        public bool SetDeviceAuthenticationParameter(uint uCCID, string strDeviceNo)
        {
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);

            return true;
        }
        // ログアップロード判定要求
        public bool SetLogUploadCheckParameter(uint uCCID, string strDeviceNo)
        {
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);

            return true;
        }

        // ログアップロード
        public bool SetLogUploadParameter(string strDeviceNo, uint uCCID, string sFile)
        {
            // CCID
            SetParameterCCIDHead(URI_PARAM.CC_ID, uCCID);
            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);

            return true;
        }

        // ワンタイムパスワードパラメータ作成
        public bool SetOneTimePasswordParameter(string strDeviceNo, uint dwCCID8, uint uFuncCode)
        {
            const uint uCCID8DataVer = 403;

            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);
            // CC_ID8 is set when the device number is missing, is not seven characters, or is all
            // zeros. With a real number it is set only for function code 2. When it is skipped,
            // CC_ID8 goes out only if another Set call stored it since the last request was built.
            if (!string.IsNullOrEmpty(strDeviceNo) && (7 == strDeviceNo.Length) && (false == strDeviceNo.Equals("0000000")))
            {
                // デバイスNo.が設定されている場合
                if (2 == uFuncCode)
                {
                    // ワンタイムパスワードのみ
                    SetParameterUINT(URI_PARAM.CC_ID8, dwCCID8);
                }
            }
            else
            {
                // デバイスNo.が設定されていない場合
                SetParameterUINT(URI_PARAM.CC_ID8, dwCCID8);
            }
            // DATA_VER is sent as 403 on every call, whichever branch ran.
            SetParameterUINT(URI_PARAM.DATA_VER, uCCID8DataVer);

            return true;
        }

        // IMFストレージ探索情報要求
        public bool SetIMFStrageProbeParameter(uint uFuncCode, string strDeviceNo, uint dwCCID8, string strNickName)
        {
            const uint uCCID8DataVer = 403;

            SetParameterStr(URI_PARAM.CCID_DISPLAY, strDeviceNo);
            // functionは
            // 0:SDカード一覧に対する統合アクティベーション
            // 1:IMFストレージに対する統合アクティベーション
            SetParameterUINT(URI_PARAM.FUNC_CODE, uFuncCode);
            SetParameterUINT(URI_PARAM.DATA_VER, uCCID8DataVer);

            // デバイスNo.が設定されている場合
            if (!string.IsNullOrEmpty(strDeviceNo) && (7 == strDeviceNo.Length) && (false == strDeviceNo.Equals("0000000")))
            {
                // NICK_NAME and CC_ID8 are added only for a real seven-character device number
                // together with function code 1. FUNC_CODE and DATA_VER are set in every case.
                if (1 == uFuncCode)
                {
                    SetParameterStr(URI_PARAM.NICK_NAME, strNickName);
                    SetParameterUINT(URI_PARAM.CC_ID8, dwCCID8);
                }
            }

            return true;
        }

        // ユーザ登録
        public bool SetUserRegistrationParameter(string strUserAgent)
        {
            SetParameterStr(URI_PARAM.USER_AGENT, strUserAgent);   

            return true;
        }

        // smartloop パラメータ設定
        public bool SetSmartloopParameter(
            string lpCCID,
            string lpOneTimePassword,
            uint unmap_ver,
            uint unVics,
            string lpTarget_point,
            string lpBase_point,
            uint unMap_year,
            string lpRange
        )
        {
            //空白の場合に0を設定
            uint unCheck;
            bool checkParse;

            // CC_ID here is the caller's string as is. The other builders instead send the upper
            // half of a numeric CCID in hex.
            SetParameterStr(URI_PARAM.CC_ID, lpCCID);
            SetParameterStr(URI_PARAM.OTP, lpOneTimePassword);
            SetParameterUINT(URI_PARAM.MAP_VER, unmap_ver);
            // unVics and unMap_year are uints, so their ToString text always parses back and they
            // are sent unchanged. Only lpRange, a string, can fail to parse: "" or "12a" sends
            // RANGE as 0.
            checkParse = uint.TryParse(unVics.ToString(), out unCheck);
            if (checkParse == false)
            {
                SetParameterUINT(URI_PARAM.VICS, 0);
            }
            else
            {
                SetParameterUINT(URI_PARAM.VICS, unVics);
            }

            SetParameterStr(URI_PARAM.TARGET_POINT, lpTarget_point);

            SetParameterStr(URI_PARAM.BASE_POINT, lpBase_point); 

            checkParse = uint.TryParse(unMap_year.ToString(), out unCheck);
            if (checkParse == false)
            {
                SetParameterUINT(URI_PARAM.MAP_YEAR, 0);
            }
            else
            {
                SetParameterUINT(URI_PARAM.MAP_YEAR, unMap_year);
            }
            checkParse = uint.TryParse(lpRange, out unCheck);
            if (checkParse == false)
            {
                SetParameterUINT(URI_PARAM.RANGE, 0);
            }
            else
            {
                SetParameterUINT(URI_PARAM.RANGE, unCheck);
            }

            return true;
        }

        // 通信パラメータ作成
        public string CreatePostData(SITE_LIST eSite)
        {
            // The header must be built first. It measures the pending values through
            // CreateVariablePostData, and those values are cleared below.
            string strHeader = CreateCommonPostData(eSite);
            // A site read from its file always gets a non-null list, left empty because every
            // format entry has Need false. For such sites "?" and the pending values are appended.
            // Only the failed-read fallback leaves the list null, and then the URL is sent alone.
            string strBody = _ConnectionDataList[eSite].Url;
            // 引数がある場合
            if (_ConnectionDataList[eSite].Paramlst != null)
            {
                strBody += "?";		// 引数がある場合は「?」を付加する。
                strBody += CreateVariablePostData();
            }
            // The values belong to this request alone.
            _VariableParamList.Clear();
            return strHeader + strBody;
        }

        public byte[] CreatePostDataMultipart(SITE_LIST eSite)
        {
            byte[] headerByte;
            string strHeader = CreateCommonPostData(eSite);
            // Encoding.ASCII replaces any non-ASCII character with "?", so header and body text
            // must already be ASCII.
            headerByte = Encoding.ASCII.GetBytes(strHeader);

            //文字列をbyte型配列に変換
            byte[] bodyByte;
            string strBody;

            //body部分生成
            strBody = _ConnectionDataList[eSite].Url;
            // Unlike CreatePostData, this always appends "?" and the pending values, whatever the
            // site's parameter list holds.
            strBody += "?";		// 引数がある場合は「?」を付加する。
            strBody += CreateVariablePostData();
            _VariableParamList.Clear();
            bodyByte = Encoding.ASCII.GetBytes(strBody);

            //ファイルのバイナリデータを取得
            byte[] binaryByte;
            // upload.bin is read from the working directory and must exist, or FileStream throws.
            // CreateCommonPostData has already read the same file's length for the Content-length
            // line.
            System.IO.FileStream fs = new System.IO.FileStream("upload.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
            binaryByte = buffer;

            //連結
            int UploadDataLength = headerByte.Length + bodyByte.Length + binaryByte.Length;
            // The array is sized to the sum of the three parts, which are laid end to end: header,
            // then URL and query text, then the file bytes.
            byte[] uploadByte = new byte[UploadDataLength];
            System.Buffer.BlockCopy(headerByte, 0, uploadByte, 0, headerByte.Length);
            System.Buffer.BlockCopy(bodyByte, 0, uploadByte, headerByte.Length, bodyByte.Length);
            System.Buffer.BlockCopy(binaryByte, 0, uploadByte, (headerByte.Length + bodyByte.Length), binaryByte.Length);

            return uploadByte;
        }


        #region 内部メソッド

        // 接続データ初期化
        protected void InitConnectionData()
        {
            ReadConnectionFile();
        }

        protected bool ReadConnectionFile()
        {

            try
            {
                // Erases a line that is only a bracketed tag starting with digits, such as "[12
                // note]". The line then becomes empty and is skipped below.
                Regex regex = new Regex(@"^\[\d+ *.*\]$", RegexOptions.Multiline);

                // Each SITE_LIST value needs its own file "PostParm/<lower-case name>.txt"
                // relative to the working directory. Its first line is the URL, and each later
                // line names one URI_PARAM.
                foreach (SITE_LIST site in Enum.GetValues(typeof(SITE_LIST)))
                {
                    string url;
                    string path;

                    // path を生成
                    path = "PostParm" + "/" + site.ToString().ToLower() + ".txt";


                    // ファイル読み込み
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(path, System.Text.Encoding.UTF8))
                    {
                        string s;
                        url = sr.ReadLine();

                        List<URI_PARAM> check = new List<URI_PARAM>();
                        while ((s = sr.ReadLine()) != null)
                        {
                            s = regex.Replace(s, "");

                            if (string.IsNullOrEmpty(s))
                            {
                                continue;
                            }

                            // Enum.Parse throws for a name that is not a URI_PARAM, including a
                            // whitespace-only line. That lands in the catch, which resets every
                            // site.
                            URI_PARAM n = (URI_PARAM)Enum.Parse(typeof(URI_PARAM), s);
                            // A name missing from the format table returns false at once. This
                            // site and all later sites in enum order then get no entry.
                            if (_ParameterFormatList.ContainsKey(n) == false)
                            {
                                return false;
                            }

                            var format = _ParameterFormatList[n];
                            // Every entry built by InitParameterFormatList has Need false, so each
                            // listed name is skipped here and the saved list stays empty.
                            if (format.Need == false)
                            {
                                continue;
                            }

                            // A needed name listed twice in one file rejects the whole read with
                            // false.
                            if (check.Contains(n))
                            {
                                return false;
                            }
                            // Seeds the pending value for this parameter with its ParamStr.
                            _VariableParamList[n.ToString()] = _ParameterFormatList[n].ParamStr;

                            check.Add(n);
                        }
                        _ConnectionDataList[site] = new ConnectionData(url, check.ToArray());
                    }
                }
            }
            catch
            {
                // Rebuilds the format table and gives every site an empty URL with a null list.
                // GetSimpleURI and CreatePostData then find an entry for each site instead of
                // throwing on a missing key.
                InitParameterFormatList();
                foreach (SITE_LIST site in Enum.GetValues(typeof(SITE_LIST)))
                {
                    _ConnectionDataList[site] = new ConnectionData("", null);
                }
            }

            // Reports true after the fallback as well; only the early returns give false.
            return true;
        }
        // 部分識別子初期化
        protected void InitParameterFormatList()
        {
            //bytele型パラメータ
            _ParameterFormatList[URI_PARAM.CC_KIND] = new ParameterFormat(1, 1, false, false, "CC_KIND", "{0}");
            // Constructor arguments are: argument-type class, size, Need, Encode, ParamStr and
            // format. The numeric setters apply the format, and the _Cnt setters put ParamStr
            // between repeated values.
            _ParameterFormatList[URI_PARAM.CC_KIND_DETAIL] = new ParameterFormat(1, 1, false, false, "CC_KIND_DETAIL", "{0}");

            //uint型パラメータ
            _ParameterFormatList[URI_PARAM.CC_ID8] = new ParameterFormat(0, 4, false, false, "CC_ID8", "{0:X8}");
            _ParameterFormatList[URI_PARAM.YEAR] = new ParameterFormat(0, 4, false, false, "YEAR", "{0}");
            _ParameterFormatList[URI_PARAM.NATION] = new ParameterFormat(0, 4, false, false, "NATION", "{0}");
            _ParameterFormatList[URI_PARAM.SPEED] = new ParameterFormat(0, 4, false, false, "SPEED", "{0}");
            _ParameterFormatList[URI_PARAM.DATA_VER] = new ParameterFormat(0, 4, false, false, "DATA_VER", "{0}");
            _ParameterFormatList[URI_PARAM.FUNC_CODE] = new ParameterFormat(0, 4, false, false, "FUNC_CODE", "{0}");
            _ParameterFormatList[URI_PARAM.MAP_VER] = new ParameterFormat(0, 4, false, false, "MAP_VER", "{0}");
            _ParameterFormatList[URI_PARAM.VICS] = new ParameterFormat(0, 4, false, false, "VICS", "{0}");
            _ParameterFormatList[URI_PARAM.MAP_YEAR] = new ParameterFormat(0, 4, false, false, "MAP_YEAR", "{0}");
            _ParameterFormatList[URI_PARAM.RANGE] = new ParameterFormat(0, 4, false, false, "RANGE", "{0}");


            //uintの入った構造体・ポインタ
            _ParameterFormatList[URI_PARAM.CC_ID] = new ParameterFormat(0, 4, false, false, "CC_ID", "{0:X8}");
            // Both map-version entries use ParamStr "MAP_VER" and have Encode set. Their formats
            // add "#" or ":" after the first value.
            _ParameterFormatList[URI_PARAM.MAP_VER_SHARP] = new ParameterFormat(2, 3*4, false, true, "MAP_VER", "{0}#");
            _ParameterFormatList[URI_PARAM.MAP_VER_COLON] = new ParameterFormat(2, 3*4, false, true, "MAP_VER", "{0}:");

            //char型ポインタ
            _ParameterFormatList[URI_PARAM.CCID_DISPLAY] = new ParameterFormat(0, 256, false, false, "CCID_DISPLAY", "{0}");
            // The empty format does not matter here, because SetParameterStr stores the text
            // itself. Encode true sends NICK_NAME, PASSWORD and the two point entries through
            // WebEncode.Encode.
            _ParameterFormatList[URI_PARAM.NICK_NAME] = new ParameterFormat(0, 100, false, true, "NICK_NAME", "");
            _ParameterFormatList[URI_PARAM.PASSWORD] = new ParameterFormat(0, 100, false, true, "PASSWORD", "");
            _ParameterFormatList[URI_PARAM.OTP] = new ParameterFormat(0, 256, false, false, "OTP", "{0}");
            _ParameterFormatList[URI_PARAM.USER_AGENT] = new ParameterFormat(3, 512, false, false, "USER_AGENT", "{0}");
            _ParameterFormatList[URI_PARAM.RESULT] = new ParameterFormat(0, 256, false, false, "RESULT", "{0}");

            //char型ポインタの入った構造体ポインタ
            _ParameterFormatList[URI_PARAM.TARGET_POINT] = new ParameterFormat(0, sizeof(uint) + 513, false, true, "TARGET_POINT", "");
            _ParameterFormatList[URI_PARAM.BASE_POINT] = new ParameterFormat(0, sizeof(uint) + 513, false, true, "BASE_POINT", "");

            // INI_FILE_PATH is later appended bare, with no name and no "&".
            _ParameterFormatList[URI_PARAM.INI_FILE_PATH] = new ParameterFormat(0, 500, false, false, "INI_FILE_PATH", "{0}");

        }

        /// <summary>
        /// The two-argument form uses 0 as the invalid value, so its input is sent unchanged, zero
        /// included.
        /// </summary>
        protected void SetParameterUINT(URI_PARAM eParamType, uint uData)
        {
            SetParameterUINT(eParamType, uData, 0);
        }

        protected void SetParameterUINT(URI_PARAM eParamType, uint uData, uint uInvalidValue)
        {
            ParameterFormat pf;
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                // A parameter missing from the table falls back to plain decimal output.
                pf = new ParameterFormat(0, 4, false, false, eParamType.ToString(), "{0}");
            }
            uint uTrueData = uData;
            // A value equal to uInvalidValue is sent as 0: SPEED given 0xFFFFFFFF becomes "0".
            if (uTrueData == uInvalidValue)
            {
                uTrueData = 0;
            }

            // Size 16 splits the value into four bytes, most significant first, for a
            // four-placeholder format. No entry built here has Size 16, so the current parameters
            // take the single-value branch.
            if (pf.Size == 16)
            {
                _VariableParamList[eParamType.ToString()] = string.Format(pf.ParamFormat, (uTrueData & 0xFF000000) >> 24, (uTrueData & 0x00FF0000) >> 16, (uTrueData & 0x0000FF00) >> 8, (uTrueData & 0x000000FF));
            }
            else
            {
                _VariableParamList[eParamType.ToString()] = string.Format(pf.ParamFormat, uTrueData);
            }
        }

        protected void SetParameterCCIDHead(URI_PARAM eParamType, uint uCCIDHead)
        {
            const uint uCC_ID_HEAD_MASK = 0xFFFF0000;
            const uint uCC_ID_HEAD_SHIFT = 16;
            ParameterFormat pf;
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                pf = new ParameterFormat(0, 4, false, false, eParamType.ToString(), "{0}");
            }

            // Keeps the upper 16 bits. 0x12345678 gives 0x1234, and CC_ID's "{0:X8}" format sends
            // "00001234".
            uint uCCIDHeader = (uCCIDHead & uCC_ID_HEAD_MASK) >> (int)uCC_ID_HEAD_SHIFT;
            _VariableParamList[eParamType.ToString()] = string.Format(pf.ParamFormat, uCCIDHeader);
        }

        protected void SetParameterStr(URI_PARAM eParamType, string sData)
        {
            ParameterFormat pf;
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                pf = new ParameterFormat(0, 256, false, false, eParamType.ToString(), "");
            }

            // The string is stored as given, with no format applied. A null value stays null, and
            // CreateVariablePostData leaves it out of the request.
            _VariableParamList[eParamType.ToString()] = sData;
        }

        protected void SetParameterMapVer(URI_PARAM eParamType, uint uData)
        {
            const uint uMAP_VER_A_SHIFT = 24;
            const uint uMAP_VER_B_SHIFT = 16;
            const uint uMAP_VER_C_SHIFT = 8;
            const uint uMAP_VER_FORM0 = 0xFF000000;
            const uint uMAP_VER_FORM1 = 0x00FF0000;
            const uint uMAP_VER_FORM2 = 0x0000FF00;
            ParameterFormat pf;
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                pf = new ParameterFormat(0, 4, false, false, eParamType.ToString(), "{0}");
            }

            // The top three bytes are passed as three format arguments. MAP_VER's format "{0}"
            // prints only the first, so 0x05040300 sends "5".
            _VariableParamList[eParamType.ToString()] = string.Format(pf.ParamFormat, (uData & uMAP_VER_FORM0) >> (int)uMAP_VER_A_SHIFT, (uData & uMAP_VER_FORM1) >> (int)uMAP_VER_B_SHIFT, (uData & uMAP_VER_FORM2) >> (int)uMAP_VER_C_SHIFT);
        }

        protected void SetParameterBYTE(URI_PARAM eParamType, byte byData)
        {
            ParameterFormat pf;
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                pf = new ParameterFormat(0, 1, false, false, eParamType.ToString(), "{0}");
            }

            _VariableParamList[eParamType.ToString()] = string.Format(pf.ParamFormat, byData);
        }

        protected void SetParameterBYTE_Cnt(URI_PARAM eParamType, byte byData, uint uCnt)
        {
            ParameterFormat pf;
            // A count of 0 returns without touching the pending list, so any value already stored
            // for this parameter stays.
            if (0 == uCnt)
            {
                return;
            }
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                pf = new ParameterFormat(0, 1, false, false, eParamType.ToString(), "{0}");
            }
            // Each copy after the first is preceded by ParamStr. Kind 2 with count 3 under CC_KIND
            // gives "2CC_KIND2CC_KIND2".
            string listStr = string.Format(pf.ParamFormat, byData);
            string sListStr = listStr;
            for (uint i = 1; i < uCnt; ++i)
            {
                sListStr += pf.ParamStr;
                sListStr += listStr;
            }
            _VariableParamList[eParamType.ToString()] = sListStr;

        }

        protected void SetParameterDataVersion_Cnt(URI_PARAM eParamType, string strData, uint uCnt)
        {
            ParameterFormat pf;
            if (0 == uCnt)
            {
                return;
            }
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                pf = new ParameterFormat(0, 256, false, false, eParamType.ToString(), "");
            }
            // Same repeat rule as SetParameterBYTE_Cnt, applied to a ready string. Under DATA_VER,
            // "A" with count 2 gives "ADATA_VERA".
            string sListStr = strData;
            for (uint i = 1; i < uCnt; ++i)
            {
                sListStr += pf.ParamStr;
                sListStr += strData;
            }
            _VariableParamList[eParamType.ToString()] = sListStr;
        }

        protected void SetParameterDATETIME_Cnt(URI_PARAM eParamType, DateTime datTime, uint uCnt)
        {
            ParameterFormat pf;
            if (0 == uCnt)
            {
                return;
            }
            if (_ParameterFormatList.ContainsKey(eParamType))
            {
                pf = _ParameterFormatList[eParamType];
            }
            else
            {
                pf = new ParameterFormat(0, 128, false, false, eParamType.ToString(), "");
            }
            // Writes the time as fourteen digits: a four-digit year, then month, day, hour, minute
            // and second as two digits each with leading zeros.
            string strAriv = datTime.Year.ToString("D4") + datTime.Month.ToString("D2") + datTime.Day.ToString("D2") + datTime.Hour.ToString("D2") + datTime.Minute.ToString("D2") + datTime.Second.ToString("D2");
            string sListStr = strAriv;
            for (uint i = 1; i < uCnt; ++i)
            {
                sListStr += pf.ParamStr;
                sListStr += strAriv;
            }
            _VariableParamList[eParamType.ToString()] = sListStr;
        }

        protected string CreateCommonPostData(SITE_LIST eSite)
        {
            const string HTTP_VERSION_11 = "HTTP/1.1";
            const string METHOD_POST = "POST";
            const string ACCEPT_EMPTY = "";
            const string CONTENT_TYPE_NAVI = "application/x-www-form-urlencoded";
            const string CONTENT_TYPE_NAVI_VICS = "application/x-vics";
            const string CONTENT_TYPE_ALQ = "application/octet-stream";
            const string CONTENT_TYPE_UPLOAD = "multipart/form-data, boundary=NvStdLog";
            const string KEEP_ALIVE_ON = "Keep-Alive";

            // Takes the host from the site URL: an optional http or https scheme, then everything
            // up to the first "/" or ":". An empty URL does not match, so the host is empty.
            Regex hostRegex = new Regex(@"^(https?\://)?(?<fqdn>[^/:]+)(:\d+)?(/.*)?");
            Match mchHost = hostRegex.Match(GetSimpleURI(eSite));
            string strHost = mchHost.Groups["fqdn"].Value;

            ContentType eConType = ContentType.NAVI;

            // Sites not listed keep the NAVI default. Only logupload_multipart selects multipart
            // form data.
            switch (eSite)
            {
                case SITE_LIST.smartloop:				//	VICS受信
                case SITE_LIST.smartloophttps:
                    eConType = ContentType.NAVI;
                    break;
                case SITE_LIST.userauth:				//	ファイル取得
                case SITE_LIST.userauthhttps:
                    eConType = ContentType.ALQ;
                    break;
                case SITE_LIST.logupload:
                case SITE_LIST.logcheck:
                case SITE_LIST.userregisterhttps: 		//ユーザ認証に変更
                case SITE_LIST.thresholdinfo:
                case SITE_LIST.speedofline:
                case SITE_LIST.oneotpassword:
                case SITE_LIST.group:
                case SITE_LIST.groupstatus:
                case SITE_LIST.leavegroup:
                case SITE_LIST.download:
                case SITE_LIST.downloadcomp:
                case SITE_LIST.reservestatus:
                case SITE_LIST.imfget:
                case SITE_LIST.imfget2:
                case SITE_LIST.logincheck:
                    eConType = ContentType.NAVI;
                    break;
                case SITE_LIST.logupload_multipart: 	//	ログアップロード
                    eConType = ContentType.MULTIPART_FORMDATA;
                    break;
                default:
                    break;
            }

            // Content-length comes from the variable text alone, not the URL or "?", less 2 when
            // the URL starts with "P=". This call only reads the pending values; it does not clear
            // them.
            int iLength = CreateVariablePostData().Length;
            if(GetSimpleURI(eSite).Length > 2 && GetSimpleURI(eSite).Substring(0, 2).Equals("P="))
            {
                iLength -= 2;
            }

            StringBuilder strPostData = new StringBuilder();
            strPostData.AppendFormat("{0} {1} {2}\r\n", METHOD_POST, GetSimpleURI(eSite), HTTP_VERSION_11);
            strPostData.AppendFormat("accept:{0}\r\n", ACCEPT_EMPTY);
            strPostData.AppendFormat("Host:{0}\r\n", strHost);
            strPostData.AppendFormat("Connection:{0}\r\n", KEEP_ALIVE_ON);
            if (ContentType.MULTIPART_FORMDATA == eConType)
            {
                // The multipart length adds the size of upload.bin. FileInfo.Length throws if that
                // file is missing.
                System.IO.FileInfo fInf = new System.IO.FileInfo("upload.bin");
                strPostData.AppendFormat("Content-Type:{0}\r\n", CONTENT_TYPE_UPLOAD);
                strPostData.AppendFormat("Content-length:{0}\r\n", iLength + fInf.Length);
            }
            else
            {
                string strConType;
                switch (eConType)
                {
                    case ContentType.NAVI:
                        strConType = CONTENT_TYPE_NAVI;
                        break;
                    case ContentType.NAVI_VICS:
                        strConType = CONTENT_TYPE_NAVI_VICS;
                        break;
                    case ContentType.ALQ:
                        strConType = CONTENT_TYPE_ALQ;
                        break;
                    case ContentType.MULTIPART_FORMDATA:
                        strConType = CONTENT_TYPE_UPLOAD;
                        break;
                    default:
                        strConType = CONTENT_TYPE_NAVI;
                        break;

                }
                strPostData.AppendFormat("Content-Type:{0}\r\n", strConType);
                strPostData.AppendFormat("Content-length:{0}\r\n", iLength);
            }

            // The empty line ends the header block, so the caller's body text follows it directly.
            strPostData.AppendFormat("{0}\r\n", "");
            return strPostData.ToString();
        }

        /// <summary>
        /// Every value set since the last request was built is sent. Each goes out as a
        /// name=value&amp; pair using the enum name, not ParamStr.
        /// </summary>
        protected string CreateVariablePostData()
        {
            StringBuilder strVariable = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in _VariableParamList)
            {
                string v = kv.Value;
                // Keys were written with ToString of a URI_PARAM, so parsing gives the parameter
                // back for the format lookup. The format stays null for a parameter without a
                // table entry.
                URI_PARAM n = (URI_PARAM)Enum.Parse(typeof(URI_PARAM), kv.Key);
                ParameterFormat format;
                _ParameterFormatList.TryGetValue(n, out format);

                // 値が NULL ではいけない。
                if (v == null)
                {
                    continue;
                }

                // 可変文字列か？
                if (n == URI_PARAM.NICK_NAME || n == URI_PARAM.PASSWORD)
                {
                    // 先頭に &VARIABLE= をつけて足す。
                    strVariable.Append("&VARIABLE=");
                    strVariable.Append(WebEncode.Encode(v));
                }

                // NICK_NAME and PASSWORD also reach this branch, so each is sent twice: after
                // "&VARIABLE=" and again as its own encoded pair.
                if(n == URI_PARAM.INI_FILE_PATH)
                {
                    // Appended as raw text, with no name and no separator.
                    strVariable.Append(v);
                }
                else
                {
                    // 'key=val&' という当たり前の処理。
                    if (format != null && format.Encode)
                    {
                        strVariable.AppendFormat("{0}={1}&", n, WebEncode.Encode(v));
                    }
                    else
                    {
                        strVariable.AppendFormat("{0}={1}&", n, v);
                    }
                }
            }
            // Every pair ends in "&", so a non-empty result ends with "&". No pending values give
            // an empty string.
            return strVariable.ToString();
        }

        #endregion

        #region メンバ
        /// <summary>
        /// Filled during construction, one entry per site after a full read or after the fallback.
        /// </summary>
        private Dictionary<SITE_LIST, ConnectionData> _ConnectionDataList; // 部分識別子毎の接続データリスト
        private Dictionary<URI_PARAM, ParameterFormat> _ParameterFormatList;// 引数の内容リスト
        // 引数リストのデータ
        private Dictionary<URI_PARAM, string> _ParameterData;
        // 引数変数リスト
        private Dictionary<string, string> _VariableParamList;

        #endregion
    }
}
