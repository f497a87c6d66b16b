/*
 * Keeps the current barcode and the three most recent error barcodes as bindable strings, and
 * raises PropertyChanged whenever one of them is assigned. Error barcodes come in through
 * AddErrorBarcode, which appends to a public list, trims it and copies its entries into the three
 * slot properties. Dispose blanks every displayed string.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CustomScale.Business.PropertyUI
{
    public class BarcodeNotify : INotifyPropertyChanged,IDisposable
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this; it does nothing when no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion


        private string _Barcode = "";
        public string Barcode
        {
            get { return _Barcode; }
            set
            {
                // Only the assignment is guarded. The notification below fires on every set, even
                // when the value is unchanged, so a repeated assignment still refreshes bound
                // views.
                if (_Barcode != value)
                {
                    _Barcode = value;
                }
                OnPropertyChanged("Barcode");
            }
        }

        private string _ErrorBarcode1 = "";
        public string ErrorBarcode1
        {
            get { return _ErrorBarcode1; }
            set
            {
                if (_ErrorBarcode1 != value)
                {
                    _ErrorBarcode1 = value;
                }
                OnPropertyChanged("ErrorBarcode1");
            }
        }

        private string _ErrorBarcode2 = "";
        public string ErrorBarcode2
        {
            get { return _ErrorBarcode2; }
            set
            {
                if (_ErrorBarcode2 != value)
                {
                    _ErrorBarcode2 = value;
                }
                OnPropertyChanged("ErrorBarcode2");
            }
        }

        private string _ErrorBarcode3 = "";
        public string ErrorBarcode3
        {
            get { return _ErrorBarcode3; }
            set
            {
                if (_ErrorBarcode3 != value)
                {
                    _ErrorBarcode3 = value;
                }
                OnPropertyChanged("ErrorBarcode3");
            }
        }
        /// <summary>
        /// 添加异常条码
        /// </summary>
        /// <param name="Barcode"></param>
        public void AddErrorBarcode(string Barcode)
        {
            try
            {
                listErrorBaroces.Add(Barcode);
                // All three slots are blanked first so that a slot with no matching list entry
                // stays empty; as a result each filled slot raises PropertyChanged twice per call.
                ErrorBarcode1 = "";
                ErrorBarcode2 = "";
                ErrorBarcode3 = "";
                // Only one entry is dropped per call. Example: list A,B,C plus D becomes B,C,D,
                // which gives ErrorBarcode1=B, ErrorBarcode2=C and ErrorBarcode3=D, so the newest
                // sits in the last filled slot.
                if (listErrorBaroces.Count > 3) listErrorBaroces.RemoveAt(0);
                for (int i = 0; i < listErrorBaroces.Count; i++)
                {
                    switch (i)
                    {
                        case 0: ErrorBarcode1 = listErrorBaroces[i]; break;
                        case 1: ErrorBarcode2 = listErrorBaroces[i]; break;
                        case 2: ErrorBarcode3 = listErrorBaroces[i]; break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, and the slots may already have been
                // blanked by then.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemLog);
            }
        }
        /// <summary>
        /// Resets the four display strings to empty, each of which raises PropertyChanged;
        /// listErrorBaroces keeps its entries.
        /// </summary>
        public void Dispose()
        {
            this.Barcode = "";
            this.ErrorBarcode1 = "";
            this.ErrorBarcode2 = "";
            this.ErrorBarcode3 = "";
        }

        public List<string> listErrorBaroces = new List<string>();
    }
}
