/*
 * Declares callback signatures nested in the partial MicroScale_2412PCMS control; any handler must
 * match them exactly, and none returns a value.
 */
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using AutoScale.BLL;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using Common;

namespace AutoScale.Business.StationUI.OnLineManual
{
	public partial class MicroScale_2412PCMS : UserControl
	{
		public delegate void ManualRefresh(object obj);

		/// <summary>
		/// Despite its EventArgs-style name, this is a delegate that receives the work order number
		/// and batch directly.
		/// </summary>
		public delegate void BatchCompleteEventArgs(string WorkOrderNo, int Batch);

		public delegate void QueueChangeEventArgs();
	}
}
