using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NaviStudioCommon;

namespace Cryptography
{
	/// <summary>
	/// 文字列の符号化・復号化クラス
	/// </summary>
	internal class StringCrypto
	{
		/// <summary>
		/// 文字列を符号化します
		/// </summary>
		/// <param name="strInBuff">符号化する文字列</param>
		/// <param name="strOutBuff">符号化した文字列</param>
		/// <param name="iSize">符号化する文字列の長さ[単位：byte]</param>
		/// <returns>true:正常終了 false:異常終了</returns>
		public bool CryptEncode( string strInBuff, ref string strOutBuff, int iSize ) 
		{
			// 戻り値を準備する
			strOutBuff = null;

			// 条件チェック
			if( (strInBuff == null) || (iSize <= 0) )
			{
				return false;
			}

			// 指定サイズまでを対象とする
			byte[] bInData = Encoding.ASCII.GetBytes(strInBuff);
			// iSize counts bytes of the ASCII form, in which non-ASCII characters became '?'.
			// "ABCDE" with iSize 3 encodes "ABC" as "QUJD".
			int iLength = Math.Min(bInData.Length, iSize);

			// 3バイトずつ4文字に変換する
			strOutBuff = Convert.ToBase64String(bInData, 0, iLength);

			return true;
		}

		/// <summary>
		/// 文字列を復号化します
		/// </summary>
		/// <param name="strInBuff">符号化された文字列</param>
		/// <param name="strOutBuff">復号化した文字列</param>
		/// <param name="iSize">復号化する文字列の最大長[単位：byte]</param>
		/// <returns>true:正常終了 false:異常終了</returns>
		public bool CryptDecode( string strInBuff, ref string strOutBuff, int iSize )
		{
			// 戻り値を準備する
			strOutBuff = null;
						
			// 条件チェック
			if( (strInBuff == null) || (iSize <= 0) )
			{
				return false;
			}

			// まず４の倍数のバイトになるようにする
			if( (strInBuff.Length % 4) != 0  )
			{
				// 指定文字数だけ削除する
				strInBuff = strInBuff.Remove(strInBuff.Length - (strInBuff.Length % 4));
			}

			// 4文字ずつ3バイトに変換する
			byte[] bOutData;
			// The input has been cut to a multiple of four characters, for example from 10 to 8.
			// Invalid Base64 characters then give false.
			try
			{
				bOutData = Convert.FromBase64String(strInBuff);
			}
			catch (FormatException)
			{
				return false;
			}

			// The output is cut to iSize bytes, and bytes above 0x7F decode as '?'.
			int iLength = Math.Min(bOutData.Length, iSize);
			strOutBuff = Encoding.ASCII.GetString(bOutData, 0, iLength);

			return true;
		}
	}
}
