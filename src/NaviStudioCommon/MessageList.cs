/*
 * Answers message lookups from a message XML document. Init loads the document into one shared
 * MessageXmlHelper, and each getter then reads one attribute of the Message element whose Msg_ID
 * matches. GetMsgText also rewrites texts that are flagged as variable, and it uses
 * GetMsgIsVariable to decide. The only state is the static reader, so Init must succeed before any
 * getter runs, and calling Init again replaces the reader for every caller.
 */
using System;
using System.IO;
using System.Windows;
using ResKeys = MessageResourceDefineKeys;

namespace NaviStudioCommon
{
    /// <summary>
    /// メッセージ管理用クラス
    /// </summary>
    public static class MessageList
    {
        /// <summary>
        /// Stays null until Init runs; every getter dereferences it, so a call made before Init
        /// throws NullReferenceException.
        /// </summary>
        private  static MessageXmlHelper _xmlReader = null;
        
        private static string Variable_Yes = "YES";

        /// <summary>
        /// The left marker is the ASCII dollar sign and the right one is the full-width dollar
        /// sign. They are different characters, so a text must use the full-width form to close a
        /// span.
        /// </summary>
        private static string InvalidBrackets_Left  = "$";
        private static string InvalidBrackets_Right = "＄";

        private static string ValidBrackets_Left  = "[";
        private static string ValidBrackets_Right = "]";

        /// <summary>
        /// クラスの初期化
        /// </summary>
        /// <param name="xmlStream">メッセージxmlのストリーム</param>
        /// <returns>
        /// 真：初期化成功
        /// 偽：初期化失敗
        /// </returns>
        public static bool Init(Stream xmlStream)
        {
            bool bRet = false;

            // The new helper is assigned before its Init runs, so after a failed load the class
            // keeps this helper rather than any earlier one.
            _xmlReader = new MessageXmlHelper();

            if (null != _xmlReader)
            {
                if (true == _xmlReader.Init(xmlStream))
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// 指定したメッセージIDから、メッセージ文字列を取得する
        /// </summary>
        /// <param name="MsgID">取得したいメッセージID</param>
        /// <returns>メッセージ文字列(対象のメッセージがない場合は、NULL)</returns>
        public static string GetMsgText(string MsgID)
        {
            // 変数宣言
            string ret = null;

            // メッセージの取得
            ret = _xmlReader.ReadKeyValue(MsgID, "Text");

            // ReadKeyValue returns null only when no Message has this ID. A matching element
            // without a Text attribute yields an empty string, which passes through the checks
            // below unchanged.
            if (ret != null)
            {
                // Only a message whose IsVariable attribute is "YES" is formatted, and only when its
                // Text holds "YES". Both checks are case-sensitive.
                if (GetMsgIsVariable(MsgID))
                {
                    // 返り値が文字列の場合
                    if (true == ret.Contains(Variable_Yes))
                    {
                        // Worked example: for "A$YES＄＄B", firstpos is 1 and lastpos is 6, so
                        // strFormat is "$YES＄＄". The inner check sees "$YES＄", Str becomes "YES",
                        // and replacing YES gives "$YES＄＄", so the A and the B outside the span
                        // are dropped.
                        int firstpos = ret.IndexOf(InvalidBrackets_Left);
                        int lastpos = ret.LastIndexOf(InvalidBrackets_Right);

                        // フォーマットが正しくない場合にはもとの文字列を返却する
                        if (0 > firstpos || 0 > lastpos)
                        {
                            // 返却
                            return ret;
                        }

                        // フォーマット指定を取得する
                        string strFormat = ret.Substring(firstpos, lastpos - firstpos + 1);

                        // 返却用文字列
                        string Str;

                        // フォーマットから指定情報部分を切り出す
                        if ((ret.Substring(firstpos, lastpos - firstpos).Contains(InvalidBrackets_Left)) &&
                            (ret.Substring(firstpos, lastpos - firstpos).Contains(InvalidBrackets_Right)))
                        {
                            // Str starts just after the dollar sign and stops two characters
                            // before lastpos, so the character right before the closing marker is
                            // cut along with the marker. Any markers left inside then turn into
                            // square brackets.
                            Str = ret.Substring(firstpos + InvalidBrackets_Left.Length, lastpos - firstpos - (InvalidBrackets_Right.Length * 2));
                            Str = Str.Replace(InvalidBrackets_Left, ValidBrackets_Left);
                            Str = Str.Replace(InvalidBrackets_Right, ValidBrackets_Right);
                        }
                        else
                        {
                            // 返却
                            return ret;
                        }

                        // 指定情報部分をフォーマットに変換する
                        string strFormatted = Str.Replace(Variable_Yes, strFormat);

                        // Each YES left in Str has been replaced by the whole span, from the first
                        // dollar sign through the last full-width one, with the markers included.
                        return strFormatted;
                    }
                    else
                    {
                        return ret;
                    }

                }
                else
                {
                    return ret;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 指定したメッセージIDから、メッセージのタイプを取得する
        /// </summary>
        /// <param name="MsgID">取得したいメッセージID</param>
        /// <returns>メッセージのタイプ文字列(ERROR/WARNING/INFOMATION)、対象のメッセージがない場合は、NULL</returns>
        public static string GetMsgType(string MsgID)
        {
            // メッセージの取得
            string ret = _xmlReader.ReadKeyValue(MsgID, ResKeys.XMLAttributeMessageType);

            // The attribute is returned as written, with no case folding. An element that lacks
            // the attribute gives an empty string, not null.
            return ret;
        }

        /// <summary>
        /// 指定したメッセージIDから、使用するボタンの形を取得する
        /// </summary>
        /// <param name="MsgID">取得したいメッセージID</param>
        /// <returns>使用するボタンの形文字列(OK/OKCANCEL/YESNO/YESNOCANCEL)、対象のメッセージがない場合は、NULL</returns>
        public static string GetMsgButton(string MsgID)
        {
            // メッセージの取得
            string ret = _xmlReader.ReadKeyValue(MsgID, ResKeys.XMLAttributeButtonType);

            return ret;
        }

        /// <summary>
        /// 指定したメッセージIDから、メッセージに対する置換を許可しているかどうかの状態を取得する
        /// </summary>
        /// <param name="MsgID">取得したいメッセージID</param>
        /// <returns>取得処理成功した場合には、処理結果を返却(真：可変有り、偽：可変無し)、処理失敗した場合には、偽として返却</returns>
        public static bool GetMsgIsVariable(string MsgID)
        {
            // 返却用の戻り値
            bool bRetVal = false;

            // メッセージの取得
            string ret = _xmlReader.ReadKeyValue(MsgID, ResKeys.XMLAttributeIsVariable);

            if (null == ret)
            {
                return false;
            }
            else
            {
                // This is an exact, case-sensitive match, so "yes" or " YES" counts as not
                // variable.
                if (ret.Equals("YES"))
                {
                    bRetVal = true;
                }

                return bRetVal;
            }
        }
    }
}
