/*
 * Shares two small memory areas between processes through named Windows file mappings: a 21-byte
 * nickname area and a 9-byte SD-card area. Each area is guarded by a named Mutex with the same
 * name, so processes using these names work on one copy. CreateMemoryNickName and
 * CreateMemorySDInfo must run first, because they create or open the mapping, map the view and
 * make the mutex that every getter and setter waits on. The release methods unmap and close at
 * exit. Getters and setters wait at most one second and return a fixed fallback when they time
 * out.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;

namespace NaviStudioCommon
{
    public class SharedMemory
    {
        #region const
        private const int ERROR_ALREADY_EXISTS = 183;
        private const UInt32 PAGE_READWRITE = 0x00000004;
        private const Int32 FILE_MAP_ALL_ACCESS = 983071;
        /// <summary>
        /// A mapping created on INVALID_HANDLE_VALUE is backed by the paging file rather than by a
        /// file on disk.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        private const string strNickNameShare = "NaviStudio5_ShareMem_NickName";
        /// <summary>
        /// 21 bytes hold ten UTF-16 characters plus one spare byte.
        /// </summary>
        private const int iNickNameSize = 21;
        private const string strSDInfoShare = "NaviStudio5_ShareMem_SDInfo";
        private const int iSDInfoSize = 9;
        private const int iSDLetterStartOffset = 0;
        private const int iParingInfoStartOffset = 4;
        private const int iCurrentSDStartOffset = 8;
        #endregion

        #region メンバ
        private IntPtr _pSharedMemoryNickName;
        private IntPtr _pNickNameMapView;
        private IntPtr _pSharedMemorySDInfo;
        private IntPtr _pSDInfoMapView;
        /// <summary>
        /// Static, so the mutexes belong to the process-wide instance. Each Create call replaces
        /// its mutex.
        /// </summary>
        private static Mutex _mutexNickName;
        private static Mutex _mutexSDInfo;
        #endregion
        private static SharedMemory _sharedMemory;
        /// <summary>
        /// The static constructor builds the instance before first use, so Instance normally finds
        /// it already set.
        /// </summary>
        static SharedMemory()
        {
            _sharedMemory = new SharedMemory();
        }

        private SharedMemory()
        {
            _pSharedMemoryNickName = IntPtr.Zero;
            _pNickNameMapView = IntPtr.Zero;
            _pSharedMemorySDInfo = IntPtr.Zero;
            _pSDInfoMapView = IntPtr.Zero;
        }

        public static SharedMemory Instance()
        {
            if (_sharedMemory == null)
            {
                _sharedMemory = new SharedMemory();
            }
            return _sharedMemory;
        }


        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam,
            IntPtr lParam);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpAttributes, uint flProtect,
            uint dwMaxSizeHi, uint dwMaxSizeLow, string lpName);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr OpenFileMapping(int dwDesiredAccess,
           [MarshalAs(UnmanagedType.Bool)]Boolean bInheritHandle, string lpName);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMapping, uint dwDesiredAccess,
            uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool UnmapViewOfFile(IntPtr pvBaseAddress);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32")]
        public static extern int GetLastError();

        public int CreateMemoryNickName()
        {
            // Creates the named 21-byte mapping, or opens it when another process already made it.
            // In that case GetLastError reports ERROR_ALREADY_EXISTS.
            _pSharedMemoryNickName = CreateFileMapping(INVALID_HANDLE_VALUE, IntPtr.Zero, PAGE_READWRITE,
                0, iNickNameSize, strNickNameShare);

            IntPtr ptrData;

            // Only when the mapping is new does the code check for a null handle and zero the area
            // at once. An opener just maps a view.
            if (GetLastError() != ERROR_ALREADY_EXISTS)
            {
                if (_pSharedMemoryNickName == IntPtr.Zero)
                {
                    return -1;
                }

                _pNickNameMapView = MapViewOfFile(_pSharedMemoryNickName,
                    FILE_MAP_ALL_ACCESS, 0, 0, iNickNameSize);

                if (_pNickNameMapView == IntPtr.Zero)
                {
                    return -2;
                }
                ptrData = _pNickNameMapView;

                for (int i = 0; i < iNickNameSize; i++)
                {
                    Marshal.WriteByte(ptrData, i, 0);
                }

                //アプリ起動時に共有メモリを初期化するように変更

            }
            else
            {
                _pNickNameMapView = MapViewOfFile(_pSharedMemoryNickName,
                    FILE_MAP_ALL_ACCESS, 0, 0, iNickNameSize);
            }
            // A repeated call closes the previous mutex handle before making a new one, so only
            // one handle is kept.
            if (_mutexNickName != null)
            {
                _mutexNickName.Close();
                _mutexNickName = null;
            }

            // Opens the named mutex if another process already created it, without taking
            // ownership.
            _mutexNickName = new Mutex(false, strNickNameShare);

            ptrData = _pNickNameMapView;

            // Reads the last Win32 error again, now after the mutex was made. When it is not
            // ERROR_ALREADY_EXISTS, the area is zeroed once more.
            if (GetLastError() != ERROR_ALREADY_EXISTS)
            {
                for (int i = 0; i < iNickNameSize; i++)
                {
                    Marshal.WriteByte(ptrData, i, 0);
                }

            }

            // Under the mutex, all 21 bytes are cleared whether the mapping was new or opened.
            // Each call therefore wipes any nickname a process stored. If the mutex is not free
            // within one second, this step is skipped and the method still returns 0.
            if (_mutexNickName.WaitOne(1000, false))
            {
                for (int i = 0; i < iNickNameSize; i++)
                {
                    Marshal.WriteByte(ptrData, i, 0);
                }
                _mutexNickName.ReleaseMutex();
            }

            // Returns 0 on success, -1 when a new mapping could not be created, and -2 when its
            // view could not be mapped.
            return 0;
        }
        //SDカードの情報を保持
        //共有メモリのメモリサイズは9byte
        //SD枚数:4byte
        //ペアリング情報:4byte
        //最後のアクセスSD:1byte
        public int CreateMemorySDInfo()
        {
            // Same sequence as CreateMemoryNickName, applied to the 9-byte SD area. It has the
            // same -1, -2 and 0 results and the same clearing of every byte under the mutex.
            _pSharedMemorySDInfo = CreateFileMapping(INVALID_HANDLE_VALUE, IntPtr.Zero, PAGE_READWRITE,
                0, iSDInfoSize, strSDInfoShare);

            IntPtr ptrData;

            if (GetLastError() != ERROR_ALREADY_EXISTS)
            {
                if (_pSharedMemorySDInfo == IntPtr.Zero)
                {
                    return -1;
                }

                _pSDInfoMapView = MapViewOfFile(_pSharedMemorySDInfo,
                    FILE_MAP_ALL_ACCESS, 0, 0, iSDInfoSize);

                if (_pSDInfoMapView == IntPtr.Zero)
                {
                    return -2;
                }

                ptrData = _pSDInfoMapView;

                for (int i = 0; i < iSDInfoSize; i++)
                {
                    Marshal.WriteByte(ptrData, i, 0);
                }
                //アプリ起動時に共有メモリを初期化するように変更

            }
            else
            {
                _pSDInfoMapView = MapViewOfFile(_pSharedMemorySDInfo,
                    FILE_MAP_ALL_ACCESS, 0, 0, iSDInfoSize);
            }
            if (_mutexSDInfo != null)
            {
                _mutexSDInfo.Close();
                _mutexSDInfo = null;
            }

            _mutexSDInfo = new Mutex(false, strSDInfoShare);

            ptrData = _pSDInfoMapView;

            if (GetLastError() != ERROR_ALREADY_EXISTS)
            {
                for (int i = 0; i < iSDInfoSize; i++)
                {
                    Marshal.WriteByte(ptrData, i, 0);
                }

            }

            if (_mutexSDInfo.WaitOne(1000, false))
            {
                for (int i = 0; i < iSDInfoSize; i++)
                {
                    Marshal.WriteByte(ptrData, i, 0);
                }
                _mutexSDInfo.ReleaseMutex();
            }

            return 0;
        }
        //プロセス終了時に共有メモリを解放
        public void ReleaseMemoryNickName()
        {
            // Unmaps the view before closing the mapping handle. The mutex is not closed here.
            if (_pNickNameMapView != IntPtr.Zero)
            {
                UnmapViewOfFile(_pNickNameMapView);
            }
            if (_pSharedMemoryNickName != IntPtr.Zero)
            {
                CloseHandle(_pSharedMemoryNickName);
            }

        }
        public void ReleaseMemorySDInfo()
        {
            if (_pSDInfoMapView != IntPtr.Zero)
            {
                UnmapViewOfFile(_pSDInfoMapView);
            }
            if (_pSharedMemorySDInfo != IntPtr.Zero)
            {
                CloseHandle(_pSharedMemorySDInfo);
            }

        }

        public bool SetNickName(string strNickName)
        {
            // Throws NullReferenceException if CreateMemoryNickName has not run, because the mutex
            // is created there.
            if (_mutexNickName.WaitOne(1000, false))
            {
                IntPtr ptrData = _pNickNameMapView;
                byte[] bStrNickName = Encoding.Unicode.GetBytes(strNickName);
                // Bytes past the new name are cleared, so "Bob" written over "Alice" reads back
                // as "Bob".
                int iCopyLength = Math.Min(bStrNickName.Length, iNickNameSize);


                // A name longer than 21 bytes is cut. An 11-character name is 22 bytes, so its
                // last character loses its high byte.
                Marshal.Copy(bStrNickName, 0, ptrData, iCopyLength);
                for (int i = iCopyLength; i < iNickNameSize; i++)
                {
                    Marshal.WriteByte(ptrData, i, 0);
                }

                _mutexNickName.ReleaseMutex();
                return true;

            }
            return false;
        }
        public string GetNickName()
        {
            if (_mutexNickName.WaitOne(1000, false))
            {
                string strNickName;
                IntPtr ptrData = _pNickNameMapView;
                byte[] bStrNickName = new byte[iNickNameSize];


                Marshal.Copy(ptrData, bStrNickName, 0, iNickNameSize);

                // The first 20 bytes are decoded, ten characters, so the result keeps the zero
                // padding as '\0' characters and callers need to trim it.
                strNickName = Encoding.Unicode.GetString(bStrNickName, 0, iNickNameSize / 2 * 2);
                _mutexNickName.ReleaseMutex();
                return strNickName;
            }
            // A timeout gives an empty string.
            return "";
        }

        public char GetActiveSDCard()
        {
            // The stored byte is an offset from 'a', so 4 reads back as 'e'. An all-zero area or a
            // timeout gives 'a'.
            if (_mutexSDInfo.WaitOne(1000, false))
            {
                char cSdDriver;
                IntPtr ptrData = _pSDInfoMapView;
                //一番最後の文字にドライブ情報を保存
                cSdDriver = (char)(GetShareMemoryByte(ptrData, iCurrentSDStartOffset, strSDInfoShare) + 'a');

                _mutexSDInfo.ReleaseMutex();
                return cSdDriver;
            }
            return 'a';
        }
        public bool SetActiveSDCard(char cDriver)
        {
            if (_mutexSDInfo.WaitOne(1000, false))
            {
                // Expects a lowercase drive letter; 'e' is written as 4.
                char cSdDriver = (char)(cDriver - 'a');
                IntPtr ptrData = _pSDInfoMapView;
                //一番最後の文字にドライブ情報を保存
                Marshal.WriteByte(ptrData, iCurrentSDStartOffset, (byte)cSdDriver);

                _mutexSDInfo.ReleaseMutex();
                return true;
            }
            return false;
        }

        public uint GetSDLetters()
        {
            if (_mutexSDInfo.WaitOne(1000, false))
            {
                uint uData;
                IntPtr ptrData = _pSDInfoMapView;
                // Reads the big-endian uint at offset 0. A timeout gives 0, the same value an
                // empty area reads as.
                uData = GetShareMemoryUint(ptrData, iSDLetterStartOffset, strSDInfoShare);

                _mutexSDInfo.ReleaseMutex();
                return uData;
            }
            return 0;
        }

        public bool SetSDLetters(uint uiSDLetters)
        {
            if (_mutexSDInfo.WaitOne(1000, false))
            {
                IntPtr ptrData = _pSDInfoMapView;

                SetShareMemoryUint(ptrData, iSDLetterStartOffset, uiSDLetters, strSDInfoShare);

                _mutexSDInfo.ReleaseMutex();
                return true;
            }
            return false;
        }

        public bool IsParingSD(char cDriver)
        {
            if (_mutexSDInfo.WaitOne(1000, false))
            {
                bool bRet = false;
                // Compares each byte of the pairing value, low byte first, with the drive's offset
                // from 'a'. Drive 'c' is 2, and pairing 0x00000302 matches on its lowest byte. A
                // zero byte matches drive 'a', so that same pairing also reports 'a' as paired.
                for (int i = 0; i < 4; i++)
                {
                    // GetParingInfo waits on the mutex this method already holds. A Mutex can be
                    // acquired again by its owning thread, and that call releases once for its one
                    // wait, so the nesting balances.
                    byte SdPairing = (byte)(GetParingInfo() >> (8 * i));
                    byte Sd = (byte)(Convert.ToUInt16(cDriver) - Convert.ToUInt16('a'));
                    if (SdPairing == Sd)
                    {
                        bRet = true;
                        break;
                    }
                }
                _mutexSDInfo.ReleaseMutex();
                return bRet;
            }
            return false;
        }

        public bool SetParingInfo(uint uPairingInfo)
        {
            if (_mutexSDInfo.WaitOne(1000, false))
            {
                IntPtr ptrData = _pSDInfoMapView;

                SetShareMemoryUint(ptrData, iParingInfoStartOffset, uPairingInfo, strSDInfoShare);

                _mutexSDInfo.ReleaseMutex();
                return true;
            }
            return false;
        }
        public uint GetParingInfo()
        {
            if (_mutexSDInfo.WaitOne(1000, false))
            {
                uint uData;
                IntPtr ptrData = _pSDInfoMapView;
                uData = GetShareMemoryUint(ptrData, iParingInfoStartOffset, strSDInfoShare);

                _mutexSDInfo.ReleaseMutex();
                return uData;
            }
            // A timeout returns 0xffff, which IsParingSD sees as the bytes 0xFF, 0xFF, 0 and 0.
            return 0xffff;
        }

        #region 内部メソッド
        /// <summary>
        /// Writes the most significant byte first, so 0x01020304 lands as 01 02 03 04 from iOffset
        /// on. Returns false without writing when CheckValid rejects the range.
        /// </summary>
        private bool SetShareMemoryUint(IntPtr ptrData, int iOffset, uint uValue, string strMemName)
        {
            if (CheckValid(ptrData, iOffset, sizeof(uint), strMemName) == false)
            {
                return false;
            }
            Marshal.WriteByte(ptrData, iOffset, (byte)((uValue & 0xff000000) >> 24));
            Marshal.WriteByte(ptrData, iOffset + 1, (byte)((uValue & 0x00ff0000) >> 16));
            Marshal.WriteByte(ptrData, iOffset + 2, (byte)((uValue & 0x0000ff00) >> 8));
            Marshal.WriteByte(ptrData, iOffset + 3, (byte)(uValue & 0x000000ff));

            return true;
        }
        /// <summary>
        /// Rebuilds the value in the same big-endian order that SetShareMemoryUint writes. A
        /// request outside the area gives 0.
        /// </summary>
        private uint GetShareMemoryUint(IntPtr ptrData, int iOffset, string strMemName)
        {
            if (CheckValid(ptrData, iOffset, sizeof(uint), strMemName) == false)
            {
                return 0;
            }
            uint ret = (uint)Marshal.ReadByte(ptrData, iOffset) << 24;
            ret += (uint)Marshal.ReadByte(ptrData, iOffset + 1) << 16;
            ret += (uint)Marshal.ReadByte(ptrData, iOffset + 2) << 8;
            ret += Marshal.ReadByte(ptrData, iOffset + 3);
            return ret;

        }

        private bool SetShareMemoryByte(IntPtr ptrData, int iOffset, byte byValue, string strMemName)
        {
            if (CheckValid(ptrData, iOffset, sizeof(byte), strMemName) == false)
            {
                return false;
            }
            Marshal.WriteByte(ptrData, iOffset, byValue);

            return true;
        }
        private byte GetShareMemoryByte(IntPtr ptrData, int iOffset, string strMemName)
        {
            if (CheckValid(ptrData, iOffset, sizeof(byte), strMemName) == false)
            {
                return 0;
            }
            byte byRet;
            byRet = Marshal.ReadByte(ptrData, iOffset);
            return byRet;
        }


        /// <summary>
        /// These two array helpers copy without CheckValid, so the caller must keep the length
        /// inside the mapped area.
        /// </summary>
        private bool SetShareMemoryByteArray(IntPtr ptrData, byte[] byValue, string strMemName)
        {
            Marshal.Copy(byValue, 0, ptrData, byValue.Length);
            return true;
        }
        private byte[] GetShareMemoryByteArray(IntPtr ptrData, int iLength, string strMemName)
        {
            byte[] byValue = new byte[iLength];
           Marshal.Copy(ptrData, byValue, 0, iLength);
            return byValue;
        }
        /// <summary>
        /// The end of the access, offset plus length, must not pass the named area's size. Offset 8
        /// with length 4 needs 12 bytes and fails for the 9-byte SD area, while offset 8 with
        /// length 1 passes. A name that matches neither area is not checked.
        /// </summary>
        private bool CheckValid(IntPtr ptrData, int iOffset, int iLength, string strMemName)
        {
            if (strMemName.Equals(strSDInfoShare))
            {
                if (iSDInfoSize < iOffset + iLength)
                {
                    return false;
                }
            }
            else if (strMemName.Equals(strNickNameShare))
            {
                if (iNickNameSize < iOffset + iLength)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Opens an existing named mapping with full access and returns its handle, or IntPtr.Zero
        /// when no process has created it.
        /// </summary>
        IntPtr OpenShareMemory(string sShareMemoryName)
        {
            IntPtr ptrData;
            ptrData = OpenFileMapping(FILE_MAP_ALL_ACCESS, false, sShareMemoryName);

            if (ptrData == IntPtr.Zero)
            {
                //メモリ共有しているプロセスがもう一度立ち上がっていない
                return IntPtr.Zero;
            }

            return ptrData;
        }
        #endregion
    }
}
