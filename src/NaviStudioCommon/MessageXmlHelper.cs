using System;
using System.Xml;
using System.Windows;
using System.IO;

namespace NaviStudioCommon
{
    /// <summary>
    /// メッセージ定義xmlを扱うクラス
    /// </summary>
    public class MessageXmlHelper
    {
        private const string _strRootName = "MessageList";
        private const string _strElementName = "Message";

        private XmlDocument _xDoc;

        #region Public Functions
 
        /// <summary>
        /// クラスの初期化
        /// </summary>
        /// <param name="xmlStream">メッセージxmlのストリーム</param>
        /// <returns>
        /// True：成功
        /// False：失敗
        /// </returns>
        public bool Init(Stream xmlStream)
        {
            bool bRet = false;

            _xDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            _xDoc.XmlResolver = null;

            try
            {
                // On failure _xDoc stays empty, and ReadKeyValue then finds no root and throws.
                _xDoc.Load(xmlStream);
                bRet = true;
            }
            catch (Exception e)
            {
                NaviStudioLog.LogWriter().Error("MessageList.xmlの読み込みに失敗しました。");
                NaviStudioLog.LogWriter().Error(e);
            }

            return bRet;
        }
  
        /// <summary>
        /// 指定したメッセージIDから、メッセージの内容を読み取る
        /// </summary>
        /// <param name="strMsgID">読み込みたいメッセージのID</param>
        /// <param name="strReadType">読み込みたいメッセージのタイプ</param>
        /// <returns>読み込みたい文字列(取得対象がない場合は、null)</returns>
        public string ReadKeyValue(string strMsgID, string strReadType)
        {
            // The root must be named MessageList. Only its Message elements are read, so comments
            // there are skipped.
            XmlNodeList xNodeParent = _xDoc.SelectSingleNode(_strRootName).SelectNodes(_strElementName);

            string strRetVal = null;

            // The first matching Msg_ID wins. GetAttribute yields "" for a missing attribute, so
            // null means only that no Msg_ID matched.
            foreach (XmlElement xEle in xNodeParent)
            {
                // メッセージIDが一致しているか確認 
                if (strMsgID.Equals(xEle.GetAttribute("Msg_ID")))
                {
                    // 一致する場合は、該当するタイプの内容を取得する
                    strRetVal = xEle.GetAttribute(strReadType);

                    break;
                }
            }

            return strRetVal;
        }
        #endregion
    }
}
