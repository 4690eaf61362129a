using System;

namespace App.Vm
{
    /// <summary>
    /// One value on the evaluation stack, null included. The Is... tests look at the type of the
    /// boxed value it holds.
    /// </summary>
    public class StackValue
    {
        private object _value;

        public StackValue(object value)
        {
            _value = value;
        }

        public object GetValue()
        {
            return _value;
        }

        public bool IsInt16() { return _value is Int16; }
        public bool IsInt32() { return _value is Int32; }
        public bool IsInt64() { return _value is Int64; }
        public bool IsUInt16() { return _value is UInt16; }
        public bool IsUInt32() { return _value is UInt32; }
        public bool IsUInt64() { return _value is UInt64; }
        public bool IsDouble() { return _value is Double; }
        public bool IsByte() { return _value is Byte; }
        public bool IsDecimal() { return _value is Decimal; }
        public bool IsSByte() { return _value is SByte; }
        public bool IsSingle() { return _value is Single; }
        public bool IsChar() { return _value is Char; }
        public bool IsBoolean() { return _value is Boolean; }

        /// <summary>
        /// True for the twelve numeric kinds above, Char included, and false for Boolean and null.
        /// </summary>
        public bool IsNumeric()
        {
            return IsInt16() || IsInt32() || IsInt64() || IsUInt16() || IsUInt32() || IsUInt64()
                || IsDouble() || IsByte() || IsDecimal() || IsSByte() || IsSingle() || IsChar();
        }
    }
}
