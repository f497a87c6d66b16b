/*
 * Bindable view model for one weighing schedule. It holds the work order, batch counters, product
 * and formula identifiers, status flags, and lists of formula and alarm entries. Scalar setters
 * store the value and raise PropertyChanged with the property's name on every assignment, even
 * when the value is unchanged. The list setters raise nothing.
 */
using AutoScale.Business.StationUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AutoScale.Business.PropertyUI
{
    public class ScaleSchedulingNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter passes its own property name as a literal, so renaming a property also means
        /// changing that string.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private String _WorkOrderNo = "";
        /// <summary>
        /// p生WO
        /// </summary>
        public String WorkOrderNo
        {
            get { return _WorkOrderNo; }
            set { _WorkOrderNo = value; OnPropertyChanged("WorkOrderNo"); }
        }


        /// <summary>
        /// Starts at 0, as does CurrentBatch below. Nothing here relates the two or limits their
        /// range.
        /// </summary>
        private Int32 _Batch = 0;
        /// <summary>
        /// PO位氐卫
        /// </summary>
        public Int32 Batch
        {
            get { return _Batch; }
            set { _Batch = value; OnPropertyChanged("Batch"); }
        }


        private Int32 _CurrentBatch = 0;
        /// <summary>
        /// 前PO
        /// </summary>
        public Int32 CurrentBatch
        {
            get { return _CurrentBatch; }
            set { _CurrentBatch = value; OnPropertyChanged("CurrentBatch"); }
        }


        /// <summary>
        /// A new object reads as not weighing and not on an empty barrel, while isComplete starts
        /// as true.
        /// </summary>
        private Boolean _isWeighing = false;
        /// <summary>
        /// 微称中
        /// </summary>
        public Boolean isWeighing
        {
            get { return _isWeighing; }
            set { _isWeighing = value; OnPropertyChanged("isWeighing"); }
        }

        private Boolean _isEmptyBarrel = false;
        public Boolean isEmptyBarrel
        {
            get { return _isEmptyBarrel; }
            set { _isEmptyBarrel = value; OnPropertyChanged("isEmptyBarrel"); }
        }

        /// <summary>
        /// Starting true, unlike the other flags, so a freshly created schedule reads as finished
        /// until something sets it to false.
        /// </summary>
        private Boolean _isComplete = true;
        public Boolean isComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; OnPropertyChanged("isComplete"); }
        }

        private String _ProductNo = "";
        /// <summary>
        /// 成品
        /// </summary>
        public String ProductNo
        {
            get { return _ProductNo; }
            set { _ProductNo = value; OnPropertyChanged("ProductNo"); }
        }


        private String _FormulaNo = "";
        /// <summary>
        /// 配方
        /// </summary>
        public String FormulaNo
        {
            get { return _FormulaNo; }
            set { _FormulaNo = value; OnPropertyChanged("FormulaNo"); }
        }


        private String _FormulaName = "";
        /// <summary>
        /// 配方名
        /// </summary>
        public String FormulaName
        {
            get { return _FormulaName; }
            set { _FormulaName = value; OnPropertyChanged("FormulaName"); }
        }

        /// <summary>
        /// Starts null, so callers must assign a list before reading items. Replacing it raises no
        /// notification, and changes to its items are not observed.
        /// </summary>
        private List<FormulaModel> _listFormulaModels;
        /// <summary>
        /// 配方内容
        /// </summary>
        public List<FormulaModel> listFormulaModels
        {
            get { return _listFormulaModels; }
            set { _listFormulaModels = value; }
        }


        /// <summary>
        /// Same behaviour as listFormulaModels: null until assigned, with no change notification.
        /// </summary>
        private List<FormulaModel> _listOutsideFormulaModels;
        /// <summary>
        /// 人工配方内容
        /// </summary>
        public List<FormulaModel> listOutsideFormulaModels
        {
            get { return _listOutsideFormulaModels; }
            set { _listOutsideFormulaModels = value; }
        }

        /// <summary>
        /// Null until assigned. Replacing the list does not notify bound views.
        /// </summary>
        private List<AlarmInformationModel> _listAlarmInformationModels;
        public List<AlarmInformationModel> listAlarmInformationModels
        {
            get { return _listAlarmInformationModels; }
            set { _listAlarmInformationModels = value; }
        }

    }
}
