/*
 * Holds a work order number and batch number as bindable UI values. The setters raise
 * PropertyChanged only on a real change, and Dispose resets both values to their defaults rather
 * than releasing anything.
 */
using System.ComponentModel;

namespace ElmeRen.MicroScale.Business.PropertyUI
{
    public class MS_WorkOrderNotify : INotifyPropertyChanged, System.IDisposable
    {
        #region 事件

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region 属性

        string _WorkOrderNo = "";
        /// <summary>
        /// 工单号
        /// </summary>
        public string WorkOrderNo
        {
            get { return _WorkOrderNo; }
            set
            {
                // Uses ordinal string equality, so assigning the same text again raises no event.
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                    this.OnPropertyChanged("WorkOrderNo");
                }
            }
        }

        int _Batch = 0;
        /// <summary>
        /// 批次号
        /// </summary>
        public int Batch
        {
            get { return _Batch; }
            set
            {
                if (_Batch != value)
                {
                    _Batch = value;
                    this.OnPropertyChanged("Batch");
                }
            }
        }


        #endregion

        #region 方法
        /// <summary>
        /// 清空值
        /// </summary>
        public void Dispose()
        {
            // Resets through the setters, so only values not already at their defaults raise an
            // event. For example, with WorkOrderNo "A" and Batch 0, one event is raised, for
            // WorkOrderNo.
            this.WorkOrderNo = "";
            this.Batch = 0;
        }
        #endregion

    }
}
