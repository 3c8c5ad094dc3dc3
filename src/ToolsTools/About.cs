/*
 * Displays the program's own assembly name in a large bold label with its version underneath. Both
 * labels are filled only after InitializeComponent has created them, and the Close button simply
 * closes the dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ToolsTools
{
	/// <summary>
	/// Shows the program's name and version, read from its assembly.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Button btnClose;

		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
			lblName.Text = assemblyName.Name;
			lblVersion.Text = "Version " + assemblyName.Version.ToString();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.lblName.Location = new System.Drawing.Point(20, 40);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(440, 40);
			this.lblName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
			this.lblVersion.Location = new System.Drawing.Point(20, 90);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(440, 30);
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(180, 160);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(120, 40);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// About
			// 
			this.ClientSize = new System.Drawing.Size(480, 240);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.btnClose);
			this.Name = "About";
			this.Text = "About";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
