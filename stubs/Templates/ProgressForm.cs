// Stand-in for the maker's progress dialog: runs the work on the calling thread, without a window.
using System;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Templates
{
	public class ProgressValueArgs : EventArgs
	{
		public string Text { get; set; }
		public int MaxValue { get; set; }
		public int Position { get; private set; }
		public bool Cancel { get; set; }
		public object DataObj { get; set; }
		public IntPtr ProgressFormHandle { get { return IntPtr.Zero; } }

		public void UpdatePosition()
		{
			Position++;
		}
	}

	public static class ProgressForm
	{
		// Runs method at once on this thread, as it works with controls; Cancel when it set e.Cancel.
		public static DialogResult DialogExecuteThread(Action<ProgressValueArgs> method, bool runMethodDirect, object dataObj, string caption)
		{
			ProgressValueArgs e = new ProgressValueArgs { DataObj = dataObj, Text = caption };
			method(e);
			return e.Cancel ? DialogResult.Cancel : DialogResult.OK;
		}

		public static void WaitOne()
		{
		}
	}
}
