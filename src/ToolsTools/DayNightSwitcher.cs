/*
 * Shows a read-only status dialog: one line comes from the main window's static bDayNightStarted
 * flag and the other from IsDay. Both are read once in the constructor, so the text does not
 * change while the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ToolsTools
{
	/// <summary>
	/// Shows whether the day/night switcher is on and whether it is now day or night. The
	/// switching itself is done by the main window's timer.
	/// </summary>
	public class DayNightSwitcher : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSwitcher;
		private System.Windows.Forms.Label lblDayNight;
		private System.Windows.Forms.Button btnClose;

		public DayNightSwitcher()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblSwitcher.Text = ToolsTools.bDayNightStarted ? "The switcher is on" : "The switcher is off";
			lblDayNight.Text = IsDay() ? "It is day" : "It is night";
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblSwitcher = new System.Windows.Forms.Label();
			this.lblDayNight = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSwitcher
			// 
			this.lblSwitcher.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblSwitcher.Location = new System.Drawing.Point(20, 30);
			this.lblSwitcher.Name = "lblSwitcher";
			this.lblSwitcher.Size = new System.Drawing.Size(440, 30);
			this.lblSwitcher.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblDayNight
			// 
			this.lblDayNight.Location = new System.Drawing.Point(20, 70);
			this.lblDayNight.Name = "lblDayNight";
			this.lblDayNight.Size = new System.Drawing.Size(440, 30);
			this.lblDayNight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(180, 120);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(120, 40);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// DayNightSwitcher
			// 
			this.ClientSize = new System.Drawing.Size(480, 200);
			this.Controls.Add(this.lblSwitcher);
			this.Controls.Add(this.lblDayNight);
			this.Controls.Add(this.btnClose);
			this.Name = "DayNightSwitcher";
			this.Text = "DayNight Switcher";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Day runs from 07:00 until 19:00 local time.
		/// </summary>
		public bool IsDay()
		{
			// Uses the hour of the local clock, so hour 18 (18:59) still counts as day, while hour
			// 19 and hours 0 to 6 count as night.
			int iHour = DateTime.Now.Hour;
			return iHour >= 7 && iHour < 19;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
