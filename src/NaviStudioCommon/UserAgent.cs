/*
 * Builds a fixed user agent string once and shares it through a lazily created singleton; Instance
 * creates the object on the first call and returns that same object afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
namespace NaviStudioCommon
{
    /// <summary>
    /// UserAgent格納クラス
    /// </summary>
    public class UserAgent
    {
        private string _userAgentstr;        
        /// <summary>
        /// ユーザーエージェント文字列を取得する
        /// </summary>
        public string UserAgentstr
        {
            get { return _userAgentstr; }
            set { _userAgentstr = value; }
        }

        private static UserAgent m_Instance; 
        private char m_cDrive;

        /// <summary>
        /// シングルトンインスタンス取得    
        /// </summary>
        public static UserAgent Instance(char cDrive)
        {
            if (null == m_Instance)
            {
                m_Instance = new UserAgent();
                // Only the first call's drive letter is kept; later calls ignore cDrive.
                m_Instance.m_cDrive = cDrive;
                m_Instance._MakeUserAgent();
            }
  		    return m_Instance;
	    } 

        /// <summary>
        /// UserAgentを作成する
        /// </summary>
        private void _MakeUserAgent()
        {
            // The result is always NaviStudio5/Navin5TK; the stored drive letter does not affect
            // it.
            _userAgentstr = "NaviStudio5" + "/" + "Navin5TK";
        }
    }
}
