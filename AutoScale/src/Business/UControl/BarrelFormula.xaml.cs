using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AutoScale.Business.UControl
{
    /// <summary>
    /// BarrelFormula.xaml 的交互逻辑
    /// </summary>
    public partial class BarrelFormula : UserControl
    {
        public BarrelFormula()
        {
            InitializeComponent();
        }

        #region  输入控制
        /// <summary>
        /// Accepts digits from either keypad, at most one decimal point, Tab, Backspace, Delete,
        /// the arrow keys, and Ctrl plus C or V. Shift plus a
        /// top-row digit is refused, so symbols such as ! cannot be typed.
        /// </summary>
        private void tbCountKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (((e.Key >= Key.NumPad0) && (e.Key <= Key.NumPad9)) || (e.Key == Key.Decimal) || (e.Key.ToString() == "Tab")
                || e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
            {
                if (tb.Text.Contains(".") && e.Key == Key.Decimal)
                {
                    e.Handled = true;
                }
                else
                    e.Handled = false;//可输入
            }
            else if ((((e.Key >= Key.D0) && (e.Key <= Key.D9)) || e.Key == Key.OemPeriod) && (e.KeyboardDevice.Modifiers != ModifierKeys.Shift))
            {
                if (tb.Text.Contains(".") && e.Key == Key.OemPeriod)
                {
                    e.Handled = true;
                }
                else
                    e.Handled = false;//可输入
            }
            else if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control) && (e.Key == Key.C || e.Key == Key.V))
            {
                e.Handled = false;//复制粘贴快捷
            }
            else
            {
                e.Handled = true;//不可输入

                // LeftCtrl and RightCtrl are refused without a warning so the copy and paste shortcuts do not
                // raise the message.
                if (e.Key != Key.LeftCtrl && e.Key != Key.RightCtrl)//复制粘贴快捷
                    MessageBox.Show(
                    this.Resources["Txt_InnerPage_ConnPointManage_TabMyConnPoint_AddMyCloudSeeNum_Prompt"].ToString(),
                    this.Resources["Txt_InnerPage_ConnPointManage_TabMyConnPoint_AddMyCloudSeeNum_PromptTitle"].ToString(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Backs out pasted or typed text when the whole box no longer parses as a double, then
        /// puts the caret where the insert began. Deletions are never checked, so an emptied box
        /// stays empty.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            TextChange[] tc = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(tc, 0);
            int offset = tc[0].Offset;
            if (tc[0].AddedLength > 0)
            {
                double num = 0;
                if (!Double.TryParse(tb.Text, out num))
                {
                    tb.Text = tb.Text.Remove(offset, tc[0].AddedLength);
                    tb.Select(offset, 0);
                }
            }
        }

        #endregion

    }
}
