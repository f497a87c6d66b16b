/*
 * Holds the current barcode and the three most recent error barcodes as bindable properties that
 * raise PropertyChanged. AddErrorBarcode keeps a list capped at three entries, oldest first, and
 * copies it into ErrorBarcode1 to ErrorBarcode3. Dispose clears the four displayed values but
 * leaves the list as it is.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ElmeRen.MicroScale.Business.PropertyUI
{
    /// <summary>
    /// 條碼Notify
    /// </summary>
    public class BarcodeNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 屬性變更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 屬性變更方法
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler is subscribed.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #region 公開屬性
        private string _Barcode = "";
        /// <summary>
        /// 條碼
        /// </summary>
        public string Barcode
        {
            get { return _Barcode; }
            set
            {
                // PropertyChanged is raised on every set, even when the value is unchanged, so
                // bindings refresh each time.
                if (_Barcode != value)
                {
                    _Barcode = value;
                }
                OnPropertyChanged("Barcode");
            }
        }

        private string _ErrorBarcode1 = "";
        /// <summary>
        /// 錯誤條碼1
        /// </summary>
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
        /// <summary>
        /// 錯誤條碼2
        /// </summary>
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
        /// <summary>
        /// 錯誤條碼3
        /// </summary>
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

        /// <summary> 儲存目前錯誤條碼 </summary>
        public List<string> listErrorBaroces = new List<string>();

        /// <summary>
        /// 添加錯誤條碼
        /// </summary>
        /// <param name="Barcode"></param>
        public void AddErrorBarcode(string Barcode)
        {
            try
            {
                listErrorBaroces.Add(Barcode);
                // All three slots are blanked first, so any slot beyond the list's count stays
                // empty; with one entry, only ErrorBarcode1 is filled.
                ErrorBarcode1 = "";
                ErrorBarcode2 = "";
                ErrorBarcode3 = "";
                // Each call adds one item, so removing the oldest once keeps the list at three;
                // for example, after A, B, C, D it holds B, C, D.
                if (listErrorBaroces.Count > 3)
                    listErrorBaroces.RemoveAt(0);

                // Index 0 is the oldest kept barcode and goes to ErrorBarcode1, so the newest
                // lands in the last filled slot.
                for (int i = 0; i < listErrorBaroces.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            ErrorBarcode1 = listErrorBaroces[i];
                            break;
                        case 1:
                            ErrorBarcode2 = listErrorBaroces[i];
                            break;
                        case 2:
                            ErrorBarcode3 = listErrorBaroces[i];
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// dispost
        /// </summary>
        public void Dispose()
        {
            // Only the displayed properties are reset; listErrorBaroces keeps its entries, so the
            // next AddErrorBarcode shows the older ones again.
            Barcode = "";
            ErrorBarcode1 = "";
            ErrorBarcode2 = "";
            ErrorBarcode3 = "";
        }
        #endregion
    }
}
