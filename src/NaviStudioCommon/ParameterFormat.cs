namespace NaviStudioCommon
{
    // 1パラメータ分のデータクラス
    /// <summary>
    /// Formatting rules for one URI_PARAM. Need decides whether ReadConnectionFile keeps the
    /// name. Encode sends the value through WebEncode.Encode. ParamStr joins repeated values in
    /// the _Cnt setters. A Size of 16 makes SetParameterUINT split the value into four bytes.
    /// </summary>
    public class ParameterFormat
    {
        uint _paramArgType; // パラメータ引数の繰り返し回数区分
        int _size; // パラメータのサイズ
        bool _need; // パラメータが POST に必要か
        bool _encode; // パラメータをエンコードするか 
        string _paramStr; // パラメータ文字列
        string _paramFormat; // パラメータ 文字列型のフォーマット

        public ParameterFormat(uint uParamArgType, int iSize, bool bNeed, bool bEncode, string sParamStr, string sParamFormat)
        {
            _paramArgType = uParamArgType;
            _size = iSize;
            _need = bNeed;
            _encode = bEncode;
            _paramStr = sParamStr;
            _paramFormat = sParamFormat;
        }

        public uint ParamArgType
        {
            get { return _paramArgType; }
            set { _paramArgType = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public bool Need
        {
            get { return _need; }
            set { _need = value; }
        }

        public bool Encode
        {
            get { return _encode; }
            set { _encode = value; }
        }

        public string ParamStr
        {
            get { return _paramStr; }
            set { _paramStr = value; }
        }

        public string ParamFormat
        {
            get { return _paramFormat; }
            set { _paramFormat = value; }
        }
    }
}
