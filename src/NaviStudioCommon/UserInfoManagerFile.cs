/*
 * Helps read and copy the user information files: one method turns a text field into a number with
 * 0 as the fallback, and the other copies one folder's files over another's.
 */
using System.IO;

namespace NaviStudioCommon
{
    /// <summary>
    /// ユーザ情報クラス(ファイル操作の補助)
    /// </summary>
    public partial class UserInfoManager
    {
        /// <summary>
        /// 文字列を数値に変換する
        /// </summary>
        /// <param name="strData">GetItemFromStringで取得したフィールド</param>
        /// <returns>数値(数値でない場合は0)</returns>
        private uint GetUIntFromString(string strData)
        {
            uint uiValue;
            // TryParse fails for null, empty, negative, non-digit or above-4294967295 text, so
            // each of those reads as 0; "x" gives 0.
            if (uint.TryParse(strData, out uiValue))
            {
                return uiValue;
            }
            return 0;
        }

        /// <summary>
        /// コピー元フォルダのファイルをコピー先フォルダに上書きでコピーする
        /// </summary>
        /// <param name="strSource">コピー元フォルダ(存在しない場合は何もしない)</param>
        /// <param name="strTarget">コピー先フォルダ</param>
        private void GetAndCopyFileInfo(string strSource, string strTarget)
        {
            if (false == Directory.Exists(strSource))
            {
                return;
            }
            // Only the files directly in the source folder are copied, not its subfolders, and a
            // target folder that does not exist makes File.Copy throw.
            foreach (string strFile in Directory.GetFiles(strSource))
            {
                File.Copy(strFile, Path.Combine(strTarget, Path.GetFileName(strFile)), true);
            }
        }
    }
}
