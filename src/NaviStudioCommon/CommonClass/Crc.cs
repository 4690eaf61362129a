/*
 * Wraps a native CRC routine in NaviStudioDLL.dll. The constructors call InitCRC. CalcCrc checks a
 * buffer and passes it to Calc, and CalcAll streams a file through Calc in chunks, stopping early
 * if the optional abort event is signalled. The value is read back from the native GetCrc through
 * GetCrcValue, and failures surface only as a code read with GetErrorCode.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;

namespace NaviStudioCommon.CommonClass
{
	public class Crc
	{
		[DllImport("NaviStudioDLL.dll", EntryPoint = "InitCRC")]
		private static extern bool InitCRC();
		[DllImport("NaviStudioDLL.dll", EntryPoint = "Calc")]
		private static extern ushort Calc(byte[] byAdrs, UInt32 uDataSize);
		[DllImport("NaviStudioDLL.dll", EntryPoint = "GetCrc")]
		private static extern ushort GetCrc();


		private readonly int ReadFileBufferSize = 16 * 1024 * 1024;

		private ManualResetEvent _AbortEvent = null;


		/// <summary>
		/// Last error set: 1 for a null array, 2 for a zero size, 3 for any exception in CalcAll;
		/// no method resets it to 0.
		/// </summary>
		private UInt32 _uiErrorCode = 0;

		public Crc()
		{
			Crc.InitCRC();
		}

		public Crc(ManualResetEvent AbortEvent)
		{
			this._AbortEvent = AbortEvent;
			Crc.InitCRC();
		}

		/// <summary>
		/// CRC値を計算する
		/// </summary>
		/// <param name="byAdrs">演算するデータ配列のアドレス</param>
		/// <param name="uDataSize">演算するデータ配列のサイズ</param>
		public ushort CalcCrc(byte[] byAdrs, UInt32 uDataSize)
		{
			ushort ushCrc;

			if (byAdrs == null)
			{
				this._uiErrorCode = 1;
				return 0;
			}

			// The size is unsigned, so this test only catches zero.
			if (uDataSize <= 0)
			{
				this._uiErrorCode = 2;
				return 0;
			}

			ushCrc = Crc.Calc(byAdrs, uDataSize);

			return ushCrc;
		}

		/// <summary>
		/// ファイルのCRC値を全て計算する
		/// </summary>
		public void CalcAll(string filePath)
		{
			try
			{
				using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					while (true)
					{
						// The event is polled with a zero timeout before each chunk; an abort ends
						// the loop without setting an error code.
						if (this._AbortEvent != null)
						{
							if (this._AbortEvent.WaitOne(0) == true)
							{
								break;
							}
						}
						byte[] readArray = new byte[this.ReadFileBufferSize];
						int    readCount = stream.Read(readArray, 0, this.ReadFileBufferSize);
						if (readCount == 0)
						{
							break;
						}

						// Only readCount bytes are passed, so for a 20 MiB file the second call
						// gets 4 MiB, not the whole 16 MiB buffer; the return value is not kept
						// here.
						Crc.Calc(readArray, (UInt32)readCount);
					}
				}
			}
			catch (Exception)
			{
				this._uiErrorCode = 3;
			}
		}

		/// <summary>
		/// CRC値を取得する
		/// </summary>
		public ushort GetCrcValue()
		{
			return (Crc.GetCrc());
		}

		/// <summary>
		/// エラー番号を取得する
		/// </summary>
		public UInt32 GetErrorCode()
		{
			return (this._uiErrorCode);
		}
	}
}
