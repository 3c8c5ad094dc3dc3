/*
 * Runs the registration screen. The constructor reads this device's id through WrapperTomTomApi
 * and shows it. Save writes whatever key was typed to a text file without checking it, and
 * bCheckKey later compares that file with the key derived from the id. A wrong key is therefore
 * stored, and it is rejected only by bCheckKey. bCheckKey depends on sDeviceId, which the
 * constructor fills.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using TomTomSdkWrapperNET;

namespace ToolsTools
{
	/// <summary>
	/// The registration screen: shows this device's unique id and takes the registration key,
	/// which is derived from that id with a one-way hash.
	/// </summary>
	public class Key : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDeviceIdCaption;
		private System.Windows.Forms.Label lblDeviceId;
		private System.Windows.Forms.Label lblKey;
		private System.Windows.Forms.TextBox txtKey;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// The path is relative, and File.WriteAllText throws if its directory does not exist, so
		/// the folder must already be there when the key is saved.
		/// </summary>
		private string sfKey = "TomTom\\sdkregistry\\key.txt";
		private string sDeviceId = "";

		public Key()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			WrapperTomTomApi TT = new WrapperTomTomApi();
			WrapperTomTomApi.TError iError = new WrapperTomTomApi.TError();
			WrapperTomTomApi.TDeviceId iDeviceId = new WrapperTomTomApi.TDeviceId();

			// This id is the same value that sDeriveKey hashes, so a key matches only the device
			// it was derived for.
			TT.GetUniqueDeviceId(ref iError, ref iDeviceId);
			sDeviceId = iDeviceId.iDeviceId;
			lblDeviceId.Text = sDeviceId;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblDeviceIdCaption = new System.Windows.Forms.Label();
			this.lblDeviceId = new System.Windows.Forms.Label();
			this.lblKey = new System.Windows.Forms.Label();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDeviceIdCaption
			// 
			this.lblDeviceIdCaption.Location = new System.Drawing.Point(20, 20);
			this.lblDeviceIdCaption.Name = "lblDeviceIdCaption";
			this.lblDeviceIdCaption.Size = new System.Drawing.Size(440, 24);
			this.lblDeviceIdCaption.Text = "Device id";
			// 
			// lblDeviceId
			// 
			this.lblDeviceId.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblDeviceId.Location = new System.Drawing.Point(20, 48);
			this.lblDeviceId.Name = "lblDeviceId";
			this.lblDeviceId.Size = new System.Drawing.Size(440, 24);
			// 
			// lblKey
			// 
			this.lblKey.Location = new System.Drawing.Point(20, 90);
			this.lblKey.Name = "lblKey";
			this.lblKey.Size = new System.Drawing.Size(440, 24);
			this.lblKey.Text = "Registration key";
			// 
			// txtKey
			// 
			this.txtKey.Location = new System.Drawing.Point(20, 118);
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(440, 24);
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(20, 152);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(440, 24);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(100, 190);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(120, 40);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(260, 190);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(120, 40);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// Key
			// 
			this.ClientSize = new System.Drawing.Size(480, 260);
			this.Controls.Add(this.lblDeviceIdCaption);
			this.Controls.Add(this.lblDeviceId);
			this.Controls.Add(this.lblKey);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.Name = "Key";
			this.Text = "Registration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// True only when the key file holds the key for this device's id.
		/// </summary>
		public bool bCheckKey()
		{
			if (!File.Exists(sfKey))
			{
				return false;
			}
			// Only the file's text is trimmed, so spaces or a trailing newline around the key
			// still match. The comparison is case-sensitive, and the derived key is uppercase hex.
			return File.ReadAllText(sfKey).Trim() == sDeriveKey(sDeviceId);
		}

		private string sDeriveKey(string sId)
		{
			// Hashes the id's ASCII bytes, where non-ASCII characters become '?'. It keeps the
			// first 8 of the 32 hash bytes and hex-encodes them without dashes, so every derived
			// key is exactly 16 characters.
			byte[] hash = new SHA256Managed().ComputeHash(Encoding.ASCII.GetBytes(sId));
			return BitConverter.ToString(hash, 0, 8).Replace("-", "");
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// A blank or whitespace-only entry gets a message and leaves any existing key file as
			// it was.
			if (txtKey.Text.Trim() == "")
			{
				lblMessage.Text = "Please type the registration key.";
				return;
			}
			File.WriteAllText(sfKey, txtKey.Text.Trim());
			Close();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
