/*
 * Shows a fixed-size modal-style dialog that runs a supplied delegate on its own thread and keeps
 * a progress bar cycling until told to close. The first Activated event starts two threads: one
 * runs the task, the other calls UpdateProgress every 100 ms. StatusText, UpdateProgress and End
 * can be called from any thread because each hands its work to the form's thread through
 * BeginInvoke. End, or disposing through IDisposable, aborts the progress thread, fills the bar
 * and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding
{
	public class ModalProgressBar : Form, IDisposable
	{
		private ProgressBar progressBar1;
		private Label labelStatus;
		private Container components;
		private string statusText;
		private bool taskStarted;
		private Thread taskThread;
		private Thread progressThread;
		private readonly TaskMethod taskMethod;

		public delegate void TaskMethod();

		#region Constructors/Destructors
		
		/// <summary>
		/// The null check runs before any controls are built; taskName becomes both the caption and
		/// the task thread's name.
		/// </summary>
		public ModalProgressBar(string taskName, TaskMethod _taskMethod)
		{
			if (_taskMethod == null)
				throw new ArgumentNullException("_taskMethod");

			InitializeComponent();
			taskMethod = _taskMethod;
			Text = taskName;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			labelStatus = new Label();
			progressBar1 = new ProgressBar();

			SuspendLayout();

			labelStatus.Location = new System.Drawing.Point(8, 8);
			labelStatus.Name = "labelStatus";
			labelStatus.Size = new System.Drawing.Size(512, 32);
			labelStatus.TabIndex = 0;
			labelStatus.Text = "Status";

			progressBar1.Location = new System.Drawing.Point(11, 56);
			progressBar1.Name = "progressBar1";
			progressBar1.Size = new System.Drawing.Size(512, 18);
			progressBar1.Step = 3;
			progressBar1.TabIndex = 1;

			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(536, 88);
			ControlBox = false;
			Controls.Add(progressBar1);
			Controls.Add(labelStatus);
			Name = "ModalProgressBar";
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterParent;
			Activated += ModalProgressBar_Activated;
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Status text shown above progress bar.
		/// </summary>
		public string StatusText
		{
			set
			{
				statusText = value;
				// The value is stored before marshaling so UpdateStatusText reads the newest text
				// when it runs on the form's thread.
				if (InvokeRequired)
				{
					BeginInvoke(new MethodInvoker(UpdateStatusText));
					return;
				}
				UpdateStatusText();
			}
		}


		#region Helper - Info in Form
		private void UpdateStatusText()
		{
			labelStatus.Text = statusText;
		}

		public void UpdateProgress()
		{
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(SetProgressValue));
			else
				SetProgressValue();
		}

		private void SetProgressValue()
		{
			// With the default 0..100 range and Step 3 the bar goes 0, 3, …, 99, then PerformStep
			// clamps it to 100, and the next call resets it to 0, so it cycles endlessly.
			if (progressBar1.Value == progressBar1.Maximum)
			{
				progressBar1.Value = progressBar1.Minimum;
				return;
			}
			progressBar1.PerformStep();
		}


		private void ModalProgressBar_Activated(object sender, EventArgs e)
		{
			// Pinning both limits to the current size stops the user from resizing the dialog.
			MaximumSize = Size;
			MinimumSize = Size;

			// Activated fires every time the form regains focus, so the flag keeps the threads
			// from being started more than once.
			if (!taskStarted)
			{
				taskStarted = true;

				taskThread = new Thread(taskMethod.Invoke);
				taskThread.Name = Text;
				taskThread.Start();

				progressThread = new Thread(ShowProgress);
				progressThread.Name = "Progress";
				progressThread.Start();
			}

		}

		/// <summary>
		/// Loops until EndDialog aborts this thread.
		/// </summary>
		private void ShowProgress()
		{
			while (true)
			{
				UpdateProgress();

				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// Meant for the task thread to call when its work is done.
		/// </summary>
		public void End()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(EndDialog));
				return;
			}
			EndDialog();
		}

		private void EndDialog()
		{
			progressThread.Abort();
			progressBar1.Value = progressBar1.Maximum;
			Close();
		}
		#endregion

		/// <summary>
		/// A using block around the dialog closes it on exit through End.
		/// </summary>
		void IDisposable.Dispose()
		{
			End();
		}
	}

}
