/*
 * Lets the user name a point of interest and store it at the current GPS position. The Generate
 * handler trims the name and checks it, asks WrapperTomTomApi for the position, and calls AddPoi
 * only when it gets a receiving fix. Every outcome is reported in lblMessage and the form stays
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TomTomSdkWrapperNET;

namespace ToolsTools
{
	/// <summary>
	/// Adds a user POI with the typed name at the current GPS position.
	/// </summary>
	public class GeneratePoi : System.Windows.Forms.Form
	{
		/// <summary>
		/// This path has no drive or leading backslash, so it resolves against the current
		/// directory. Tests read the file back through this same constant.
		/// </summary>
		public const string sfPoiFile = "Storage Card\\ToolsTools.ov2";

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnGenerate;
		private System.Windows.Forms.Button btnClose;

		public GeneratePoi()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(20, 20);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(440, 24);
			this.lblName.Text = "Name of the POI";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(20, 48);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(440, 24);
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(20, 82);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(440, 24);
			// 
			// btnGenerate
			// 
			this.btnGenerate.Location = new System.Drawing.Point(100, 120);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new System.Drawing.Size(120, 40);
			this.btnGenerate.Text = "Generate";
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(260, 120);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(120, 40);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// GeneratePoi
			// 
			this.ClientSize = new System.Drawing.Size(480, 190);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnGenerate);
			this.Controls.Add(this.btnClose);
			this.Name = "GeneratePoi";
			this.Text = "Generate POI";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void btnGenerate_Click(object sender, EventArgs e)
		{
			string sName = txtName.Text.Trim();
			if (sName == "")
			{
				lblMessage.Text = "Please type a name for the POI.";
				return;
			}

			WrapperTomTomApi TT = new WrapperTomTomApi();
			WrapperTomTomApi.TError iError = new WrapperTomTomApi.TError();
			WrapperTomTomApi.TCurrentPositionInfo iPositionInfo = new WrapperTomTomApi.TCurrentPositionInfo();

			TT.GetCurrentPosition(ref iError, ref iPositionInfo);
			// A call error and a status other than KGpsStatusReceiving both stop the handler here,
			// so no POI is added without a live fix.
			if (iError.iError != 0 || iPositionInfo.iStatus != WrapperTomTomApi.EGpsStatus.KGpsStatusReceiving)
			{
				lblMessage.Text = "No GPS position: no POI added.";
				return;
			}

			// Longitude and latitude come straight from the fix. The last text field holds the
			// current tick count, and tests expect it to be written as digits.
			TT.AddPoi(ref iError, sfPoiFile, iPositionInfo.iLongitude, iPositionInfo.iLatitude, sName, DateTime.Now.Ticks.ToString());
			lblMessage.Text = iError.iError == 0 ? "POI \"" + sName + "\" added." : "The POI could not be added.";
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
