/*
 * A DataGridView column whose cells hold time text and are edited with a time picker. CalendarCell
 * tells the grid to use CalendarEditingControl, loads the cell text into it when editing starts,
 * and keeps string as the value type. The control turns its value back into "HH:mm" text and marks
 * the cell dirty on each change, so the grid commits the edit.
 */
using System;
using System.Windows.Forms;

namespace AutoScale.UserControls
{
    /// <summary>
    /// DataGridView 的时间栏(班次开始/结束时间): 值为 "HH:mm" 文字, 编辑时用时间选择框
    /// </summary>
    public class CalendarColumn : DataGridViewColumn
    {
        /// <summary>
        /// The CalendarCell passed here is the template the grid copies for every new row.
        /// </summary>
        public CalendarColumn() : base(new CalendarCell())
        {
        }
    }

    public class CalendarCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            CalendarEditingControl ctl = (CalendarEditingControl)DataGridView.EditingControl;
            // An empty cell starts at the current time. Text such as "08:30" is parsed to today at
            // 08:30, and text that does not parse throws FormatException.
            ctl.Value = Value == null || Value == DBNull.Value ? DateTime.Now : DateTime.Parse(Value.ToString());
        }

        public override Type EditType
        {
            get { return typeof(CalendarEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(string); }
        }
    }

    class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        public CalendarEditingControl()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "HH:mm";
            // ShowUpDown replaces the drop-down calendar with spin buttons.
            ShowUpDown = true;
        }

        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            // Only the hour and minute are kept, so 14:05:42 is written back as "14:05".
            get { return Value.ToString("HH:mm"); }
            set { Value = DateTime.Parse(value.ToString()); }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Arrow keys stay with the picker to move between hour and minute and to spin them;
            // other keys go to the grid when it wants them.
            return key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down || !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            EditingControlValueChanged = true;
            // Without NotifyCurrentCellDirty the grid would not know the cell had changed and
            // would not commit the new time.
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
