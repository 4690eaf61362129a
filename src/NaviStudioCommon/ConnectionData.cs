using System.Collections.Generic;

namespace NaviStudioCommon
{
    // 1パラメータ分のデータクラス
    /// <summary>
    /// Holds one site's URL and its parameter list. A null list means CreatePostData sends the
    /// URL without a "?" query part.
    /// </summary>
    public class ConnectionData
    {
        string _Url; // URL
        List<URI_PARAM> _Paramlst; // パラメータリスト

        public ConnectionData(string strUrl, URI_PARAM[] paramlist)
        {
            _Url = strUrl;
            SetParam(paramlist);
        }

        public ConnectionData(string strUrl)
        {
            _Url = strUrl;
            _Paramlst = null;
        }

        public void SetParam(URI_PARAM[] paramlist)
        {
            // The array's entries are copied into a new list. An empty array still gives a
            // non-null list.
            if (paramlist != null)
            {
                _Paramlst = new List<URI_PARAM>();
                _Paramlst.AddRange(paramlist);
            }
            else
            {
                _Paramlst = null;
            }
        }

        // URL
        public string Url
        {
            get { return _Url; }
            set
            {
                _Url = value;
            }
        }

        // パラメータリスト
        public List<URI_PARAM> Paramlst { get { return _Paramlst; } set { _Paramlst = value; } }
    }
}
