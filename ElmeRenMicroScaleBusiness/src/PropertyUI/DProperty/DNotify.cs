/*
 * Gives view-model classes a shared setter that stores a value and raises PropertyChanged only on
 * a real change; LevelNotify uses it for two display flags that both start true.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 实时映射基类:属性值改变时通知界面
    /// </summary>
    public abstract class DNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 写入字段,值有改变时返回true并通知界面
        /// </summary>
        protected bool Change<T>(ref T field, T value, string propertyName)
        {
            // The default comparer also handles nulls, so an equal value returns false without
            // raising the event.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            // The field is written before the event fires, so handlers that read the property see
            // the new value.
            field = value;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            return true;
        }
    }

    /// <summary>
    /// 画面显示层级(液位/流量栏是否显示)
    /// </summary>
    public class LevelNotify : DNotify
    {
        private bool _ControlLevelShow = true;
        public bool ControlLevelShow { get { return _ControlLevelShow; } set { Change(ref _ControlLevelShow, value, "ControlLevelShow"); } }

        private bool _FlowShow = true;
        public bool FlowShow { get { return _FlowShow; } set { Change(ref _FlowShow, value, "FlowShow"); } }
    }
}
