/*
 * Lets the user start and stop periodic GPS logging. The Start/Stop button toggles a 5-second
 * timer. On each tick the form asks the main window passed to the constructor for a fresh
 * position, and when one is found it has the main window write it. That window owns both the
 * position and the writing, and closing this form turns the timer off.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ToolsTools
{
	/// <summary>
	/// The GPS Logging tool. While it is on, every 5000 ms the main window's current position is
	/// appended to its GPS log.
	/// </summary>
	public class RawGps : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblState;
		private System.Windows.Forms.Button btnLogging;
		private System.Windows.Forms.Button btnClose;

		private Timer timerLog = new Timer();
		private ToolsTools toolsTools;

		private string sfDirectory = "Storage Card\\itn";

		public RawGps(ToolsTools mainWindow)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			toolsTools = mainWindow;

			timerLog.Tick += new EventHandler(this.timerLog_EventProcessor);
			timerLog.Enabled = false;
			timerLog.Interval = 5000;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblState = new System.Windows.Forms.Label();
			this.btnLogging = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblState
			// 
			this.lblState.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblState.Location = new System.Drawing.Point(20, 40);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(440, 30);
			this.lblState.Text = "GPS logging is off";
			this.lblState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnLogging
			// 
			this.btnLogging.Location = new System.Drawing.Point(100, 100);
			this.btnLogging.Name = "btnLogging";
			this.btnLogging.Size = new System.Drawing.Size(120, 40);
			this.btnLogging.Text = "Start";
			this.btnLogging.Click += new System.EventHandler(this.btnLogging_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(260, 100);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(120, 40);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// RawGps
			// 
			this.ClientSize = new System.Drawing.Size(480, 180);
			this.Controls.Add(this.lblState);
			this.Controls.Add(this.btnLogging);
			this.Controls.Add(this.btnClose);
			this.Name = "RawGps";
			this.Text = "GPS Logging";
			this.Closed += new System.EventHandler(this.RawGps_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnLogging_Click(object sender, EventArgs e)
		{
			if (timerLog.Enabled)
			{
				timerLog.Enabled = false;
				lblState.Text = "GPS logging is off";
				btnLogging.Text = "Start";
			}
			else
			{
				// The log directory is created on each Start if it is missing, before the timer
				// can first fire.
				if (!Directory.Exists(sfDirectory))
				{
					Directory.CreateDirectory(sfDirectory);
				}
				timerLog.Enabled = true;
				lblState.Text = "GPS logging is on";
				btnLogging.Text = "Stop";
			}
		}

		public void timerLog_EventProcessor(Object myObject, EventArgs myEventArgs)
		{
			// Checking Enabled again drops ticks that arrive after Stop, for example when the
			// handler is called directly. A false result from ttnGetCurrentPositionInfo skips the
			// write, so ticks without a position add nothing.
			if (timerLog.Enabled && toolsTools.ttnGetCurrentPositionInfo())
			{
				toolsTools.WriteGpsInfo();
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void RawGps_Closed(object sender, EventArgs e)
		{
			// Turning the timer off on close stops ticks from writing through the main window once
			// this form is gone.
			timerLog.Enabled = false;
		}
	}
}
