/*
 * Describes one settings entry: handle, type, name, decimal digits, word code and an untyped
 * value, plus per-item speed, inching, drop-difference and tolerance figures.
 */
using System;

namespace ElmeRen.MicroScale.Business.CustomModel
{
    public class SystemSettingItem
    {
        public int ClientHandle { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public int DecimalDigit { get; set; }
        public string WordCode { get; set; }
        /// <summary>
        /// Value is typed object, so callers must cast it to the entry's actual type.
        /// </summary>
        public object Value { get; set; }
        public int pid { get; set; }
        public decimal Speed2 { get; set; }
        public decimal Speed3 { get; set; }
        public decimal Inching { get; set; }
        public decimal DropDiff { get; set; }
        public decimal Tolerance { get; set; }
    }
}
