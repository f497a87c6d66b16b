/*
 * A message window shows a title and text, turns the text red for alarms, and shows only one of
 * two button columns depending on whether it marks a work order's end. Each button raises its own
 * parameterless event if a handler is subscribed, then closes the window. If a handler throws, the
 * exception message appears in a message box, Close is skipped, and the window stays open.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Media;
using Sharp.UI;

namespace AutoScale.Business.StationUI.OnLineManual
{
	public partial class OnLineMSMsg : Window
	{
		public delegate void WorkOrderStartArgs();

		public delegate void WorkOrderEndArgs();

		public delegate void WorkOrderPrintBarcodeArgs();

		public event WorkOrderStartArgs WorkOrderStartEvent;

		public event WorkOrderEndArgs WorkOrderEndEvent;

		public event WorkOrderPrintBarcodeArgs WorkOrderPrintBarcodeEvent;

		private string MsgTitle = string.Empty;

		private string MsgContent = string.Empty;

		private bool isAlarm = false;

		private bool isWorkOrderEnd = false;

		/// <summary>
		/// Leaves isAlarm and isWorkOrderEnd false, so the text keeps its default color and only
		/// the first button column is shown.
		/// </summary>
		public OnLineMSMsg(string msgTitle, string msgContent)
		{
			InitializeComponent();
			MsgTitle = msgTitle;
			MsgContent = msgContent;
		}

		public OnLineMSMsg(string msgTitle, string msgContent, bool isAlarm, bool isWorkOrderEnd)
		{
			InitializeComponent();
			MsgTitle = msgTitle;
			MsgContent = msgContent;
			this.isAlarm = isAlarm;
			this.isWorkOrderEnd = isWorkOrderEnd;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				Title = MsgTitle;
				tbMsg.Text = MsgContent;
				if (isAlarm)
				{
					tbMsg.Foreground = new SolidColorBrush(Colors.Red);
				}
				// Star widths of 0 and 1 collapse one column and give the other all the width, so
				// only one column's buttons are visible.
				if (isWorkOrderEnd)
				{
					gdButton.Dispatcher.Invoke(new Action(() =>
					{
						gdButton.ColumnDefinitions[0].Width = new GridLength(0d, GridUnitType.Star);
						gdButton.ColumnDefinitions[1].Width = new GridLength(1d, GridUnitType.Star);
					}));
				}
				else
				{
					gdButton.Dispatcher.Invoke(new Action(() =>
					{
						gdButton.ColumnDefinitions[0].Width = new GridLength(1d, GridUnitType.Star);
						gdButton.ColumnDefinitions[1].Width = new GridLength(0d, GridUnitType.Star);
					}));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnWOStart_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The null check avoids invoking an event with no subscribers, which would throw a
				// NullReferenceException.
				if (WorkOrderStartEvent != null)
				{
					WorkOrderStartEvent();
				}
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnWOEnd_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (WorkOrderEndEvent != null)
				{
					WorkOrderEndEvent();
				}
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnWOPrint_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (WorkOrderPrintBarcodeEvent != null)
				{
					WorkOrderPrintBarcodeEvent();
				}
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
