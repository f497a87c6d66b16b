/*
 * Holds one configurable setting as a serializable bag of properties. Each public property reads
 * and writes its own private field directly, with no validation, conversion or change
 * notification. The empty constructor leaves every field at its default: null for the strings and
 * Value, zero for the numbers.
 */
using System;
namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// Serializable marks the private fields for binary serialization, so renaming or retyping a
    /// field changes what stored or transmitted copies of this class contain.
    /// </summary>
    [Serializable]
    public  class SystemSettingItem
    {
        /// <summary>
        /// 客户端句柄
        /// </summary>
        int _ClientHandle;

        /// <summary>
        /// 名称带图标.而不是单纯文字的名称
        /// </summary>
        string _Type;

        /// <summary>
        /// 名称
        /// </summary>
        string _Name;

        /// <summary>
        /// 小数点数
        /// </summary>
        int _DecimalDigit;

        /// <summary>
        /// 指令代码
        /// </summary>
        string _WordCode;

        /// <summary>
        /// 获取到的值
        /// </summary>
        object _Value;

        /// <summary>
        /// 属性
        /// </summary>
        int _pid;

        /// <summary>
        /// These five decimals are plain stored values with no rules linking them. Nothing in this
        /// class rounds them or checks their range, and they start at 0m.
        /// </summary>
        decimal _Speed2;
        decimal _Speed3;
        decimal _Inching;
        decimal _DropDiff;
        decimal _Tolerance;
    
        

        #region [ 构造函数 ]
        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemSettingItem()
        {
        
        }
        #endregion

        #region [ 属性 ]

      

        /// <summary>
        /// 客户端句柄
        /// </summary>
        public int ClientHandle
        {
            get { return _ClientHandle; }
            set { _ClientHandle = value; }
        }



        /// <summary>
        /// OPC类型
        /// </summary>
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// 小数点数
        /// </summary>
        public int DecimalDigit
        {
            // Only stored here; this class does no rounding of Value or of the decimal properties.
            get { return _DecimalDigit; }
            set { _DecimalDigit = value; }
        }

        /// <summary>
        /// 指令代码
        /// </summary>
        public string WordCode
        {
            get { return _WordCode; }
            set { _WordCode = value; }
        }

        /// <summary>
        /// 获取到的值
        /// </summary>
        public object Value
        {
            // Typed as object so any kind of read value fits; value types are boxed, and callers
            // must cast or convert the value when reading it back.
            get { return _Value; }
            set { _Value = value; }
        }
        /// <summary>
        /// 属性
        /// </summary>
        public int pid
        {
            get { return _pid; }
            set { _pid = value; }
        }

        public  Decimal Speed2
        {
            get { return _Speed2; }
            set { _Speed2 = value; }
        }
        public Decimal Speed3
        {
            get { return _Speed3; }
            set { _Speed3 = value; }
        }
        public Decimal Inching
        {
            get { return _Inching; }
            set { _Inching = value; }
        }
        public Decimal DropDiff
        {
            get { return _DropDiff; }
            set { _DropDiff = value; }
        }
        public Decimal Tolerance
        {
            get { return _Tolerance; }
            set { _Tolerance = value; }
        }

        #endregion

       
    }
}
