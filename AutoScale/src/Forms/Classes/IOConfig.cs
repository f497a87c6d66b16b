/*
 * Plain data holder for one IO point: a name, a decimal value and a boolean value, an address
 * string, a decimal-digit count and a byte count. Each is a get/set property over a private field
 * with no validation.
 */
using DeviceService;
using System;
using System.Net.Sockets;

namespace AutoScale.Forms.Classes
{
    public class IOConfig
    {
        private string iOName;
        /// <summary>
        /// IOValue and IOValueBool are stored independently; setting one leaves the other
        /// unchanged.
        /// </summary>
        private decimal iOValue;
        private bool iOValueBool;
        private string iOAddress;
        private int decimalDigit;
        private int iByte;

        public string IOName
        {
            get { return iOName; }
            set { this.iOName = value; }
        }
        public decimal IOValue
        {
            get { return iOValue; }
            set { this.iOValue = value; }
        }
        public bool IOValueBool
        {
            get { return iOValueBool; }
            set { this.iOValueBool = value; }
        }
        public string IOAddress
        {
            get { return iOAddress; }
            set { this.iOAddress = value; }
        }
        public int DecimalDigit
        {
            get { return decimalDigit; }
            set { this.decimalDigit = value; }
        }
        /// <summary>
        /// The public name Byte is backed by the field iByte.
        /// </summary>
        public int Byte
        {
            get { return iByte; }
            set { this.iByte = value; }
        }
    }
}
