/*
 * A full-screen touch menu for a navigation device, built on the navigator SDK wrapper, that opens
 * registration-gated tools: street-level route tracking, GPS logging, a day/night colour switcher
 * and a POI generator. Each tool button first runs CheckRegistration, which reads or asks for a
 * key, and only then starts the feature. Tracking truncates a route file, then a 5-second timer
 * repeatedly reads the GPS fix, looks up its street and appends a line whenever the street
 * changes. A 60-second timer compares the day/night state and sends a colour-change command to the
 * navigator only when that state flips.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using TomTomSdkWrapperNET;

namespace ToolsTools
{
	/// <summary>
	/// Summary description for ToolsTools.
	/// </summary>
	public class ToolsTools : System.Windows.Forms.Form
	{
		/// <summary>
		/// Static, so every instance shares the timers and flags; the constructor adds one Tick
		/// handler per instance created.
		/// </summary>
		public static Timer timerTrack = new Timer();
		public static Timer timerSwitch = new Timer();
		public static bool bTrackingStarted;
		public static bool bDayNightStarted;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictStopTracking;
		private System.Windows.Forms.PictureBox pictStartTracking;
		private System.Windows.Forms.PictureBox pictStartGpsLogging;
		private System.Windows.Forms.PictureBox pictStopGpsLogging;
		private System.Windows.Forms.PictureBox btnTracker;
		private System.Windows.Forms.PictureBox btnAbout;
		private System.Windows.Forms.PictureBox btnGeneratePoi;
		private System.Windows.Forms.PictureBox btnGPSLogging;
		private System.Windows.Forms.PictureBox btnDayNightSwitcher;
		private System.Windows.Forms.PictureBox btnCancel;
		private System.Windows.Forms.PictureBox btnExit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;

		/// <summary>
		/// Reopened for each write and closed straight away, so the route file is never left open
		/// between timer ticks.
		/// </summary>
		private TextWriter twRoute;
		private bool bIsRegistered;
		private bool bIsDay;

		private string sLongitude = "";
		private string sLatitude = "";
		private string sStreet = "";
		private string sLocType = "";
		private string sResponse = "";

		/// <summary>
		/// Reused for several different paths: the registry folder, then the key file path, then
		/// the route folder chosen by myStartTracking.
		/// </summary>
		private string sfDirectory = "";
		private string sfRoute = "Storage Card\\itn\\latestRoute.itn";
		private string sfLogging = "Storage Card\\itn\\latestGpsLog.itn";

		/// <summary>
		/// Last street written to the route file; starts as "Start" so the first street seen
		/// differs from it and gets written.
		/// </summary>
		private string latestInfo = "Start";

		public ToolsTools()
		{
			if (ttnIsApplicationRunning() == 0)
					ttnBringNavigatorToForeground();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Relative path, so it is resolved against the process's current directory.
			sfDirectory = "TomTom\\sdkregistry";
			if (!Directory.Exists(sfDirectory))
			{
				Directory.CreateDirectory(sfDirectory);
			}

			// 
			// set up Track event 
			//
			timerTrack.Tick += new EventHandler(this.timerTrack_EventProcessor);
			timerTrack.Enabled = false;
			// 5000 ms between tracking passes; 85 sets 60000 ms for the day/night check.
			timerTrack.Interval = 5000;

			// 
			// set up timer switch
			//
			timerSwitch.Tick += new EventHandler(this.timerSwitch_EventProcessor);
			timerSwitch.Enabled = false;
			timerSwitch.Interval = 60000;

			bTrackingStarted = false;
			bIsRegistered = false;
			bDayNightStarted = false;

			WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolsTools));
            this.btnTracker = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictStopTracking = new System.Windows.Forms.PictureBox();
            this.pictStartTracking = new System.Windows.Forms.PictureBox();
            this.btnAbout = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnGeneratePoi = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnExit = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnGPSLogging = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnDayNightSwitcher = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictStartGpsLogging = new System.Windows.Forms.PictureBox();
            this.pictStopGpsLogging = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // btnTracker
            // 
            this.btnTracker.Image = ((System.Drawing.Image)(resources.GetObject("btnTracker.Image")));
            this.btnTracker.Location = new System.Drawing.Point(40, 44);
            this.btnTracker.Name = "btnTracker";
            this.btnTracker.Size = new System.Drawing.Size(160, 100);
            this.btnTracker.Click += new System.EventHandler(this.btnTracker_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(40, 146);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 70);
            this.label1.Text = "Start Tracking";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictStopTracking
            // 
            this.pictStopTracking.Image = ((System.Drawing.Image)(resources.GetObject("pictStopTracking.Image")));
            this.pictStopTracking.Location = new System.Drawing.Point(280, 44);
            this.pictStopTracking.Name = "pictStopTracking";
            this.pictStopTracking.Size = new System.Drawing.Size(160, 100);
            // 
            // pictStartTracking
            // 
            this.pictStartTracking.Image = ((System.Drawing.Image)(resources.GetObject("pictStartTracking.Image")));
            this.pictStartTracking.Location = new System.Drawing.Point(280, 44);
            this.pictStartTracking.Name = "pictStartTracking";
            this.pictStartTracking.Size = new System.Drawing.Size(160, 100);
            // 
            // btnAbout
            // 
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.Location = new System.Drawing.Point(40, 400);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(160, 100);
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(40, 506);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 40);
            this.label2.Text = "About";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnGeneratePoi
            // 
            this.btnGeneratePoi.Image = ((System.Drawing.Image)(resources.GetObject("btnGeneratePoi.Image")));
            this.btnGeneratePoi.Location = new System.Drawing.Point(280, 44);
            this.btnGeneratePoi.Name = "btnGeneratePoi";
            this.btnGeneratePoi.Size = new System.Drawing.Size(160, 100);
            this.btnGeneratePoi.Click += new System.EventHandler(this.btnGeneratePoi_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(280, 146);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 70);
            this.label3.Text = "Generate POI";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(314, 570);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(160, 64);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(480, 46);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 552);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(480, 88);
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(280, 400);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(160, 100);
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(280, 506);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(160, 40);
            this.label4.Text = "Exit";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnGPSLogging
            // 
            this.btnGPSLogging.Image = ((System.Drawing.Image)(resources.GetObject("btnGPSLogging.Image")));
            this.btnGPSLogging.Location = new System.Drawing.Point(40, 220);
            this.btnGPSLogging.Name = "btnGPSLogging";
            this.btnGPSLogging.Size = new System.Drawing.Size(160, 100);
            this.btnGPSLogging.Click += new System.EventHandler(this.btnGPSLogging_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(40, 322);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(160, 70);
            this.label5.Text = "GPS Logging";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDayNightSwitcher
            // 
            this.btnDayNightSwitcher.Image = ((System.Drawing.Image)(resources.GetObject("btnDayNightSwitcher.Image")));
            this.btnDayNightSwitcher.Location = new System.Drawing.Point(280, 220);
            this.btnDayNightSwitcher.Name = "btnDayNightSwitcher";
            this.btnDayNightSwitcher.Size = new System.Drawing.Size(160, 100);
            this.btnDayNightSwitcher.Click += new System.EventHandler(this.btnDayNightSwitcher_Click);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(280, 322);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(160, 70);
            this.label6.Text = "DayNight Switcher";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictStartGpsLogging
            // 
            this.pictStartGpsLogging.Image = ((System.Drawing.Image)(resources.GetObject("pictStartGpsLogging.Image")));
            this.pictStartGpsLogging.Location = new System.Drawing.Point(40, 220);
            this.pictStartGpsLogging.Name = "pictStartGpsLogging";
            this.pictStartGpsLogging.Size = new System.Drawing.Size(160, 100);
            // 
            // pictStopGpsLogging
            // 
            this.pictStopGpsLogging.Image = ((System.Drawing.Image)(resources.GetObject("pictStopGpsLogging.Image")));
            this.pictStopGpsLogging.Location = new System.Drawing.Point(40, 220);
            this.pictStopGpsLogging.Name = "pictStopGpsLogging";
            this.pictStopGpsLogging.Size = new System.Drawing.Size(160, 100);
            // 
            // ToolsTools
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(480, 640);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnDayNightSwitcher);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnGeneratePoi);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnTracker);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictStopTracking);
            this.Controls.Add(this.pictStartTracking);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnGPSLogging);
            this.Controls.Add(this.pictStartGpsLogging);
            this.Controls.Add(this.pictStopGpsLogging);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "ToolsTools";
            this.Text = "ToolsTools";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new ToolsTools());
		}

		private void pictureBox2_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Maximized;
		}

		private void btnAbout_Click(object sender, EventArgs e)
		{
			About about = new About();
			about.Show();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// A positive return means the navigator is running: switch back to it and keep this
			// menu alive; otherwise quit.
			if (ttnIsApplicationRunning() > 0)
			{
				ttnBringNavigatorToForeground();
			}
			else
			{
				Application.Exit();
			}
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			// Tracking is stopped before the navigator is told to stop, so no tick calls into it
			// while it shuts down.
			timerTrack.Enabled = false;
			ttnStopApplication();
			Application.Exit();
		}

		private void btnGeneratePoi_Click(object sender, EventArgs e)
		{
			// Registration is checked lazily on first use; once bIsRegistered is true later clicks
			// skip the key check.
			if (!bIsRegistered)
			{
				CheckRegistration();
			}

			if (bIsRegistered)
			{
				GeneratePoi generatePoi = new GeneratePoi();
				generatePoi.Show();
			}
		}

		private void btnTracker_Click(object sender, EventArgs e)
		{

			if (!bIsRegistered)
			{
				CheckRegistration();
			}
			
			if (bIsRegistered)
			{
				
				if (bTrackingStarted)
				{
					bTrackingStarted = false;
					// Swaps in the image held by the hidden picture box, so the button shows the
					// action the next tap performs.
					btnTracker.Image = pictStartTracking.Image;
					label1.Text = "Start Tracking";
					timerTrack.Enabled = false;
				}
				else
				{
					bTrackingStarted = true;
					btnTracker.Image = pictStopTracking.Image;
					label1.Text = "Stop Tracking";

					ttnBringNavigatorToForeground();
					myStartTracking();
				}
			}
		}


		private void btnGPSLogging_Click(object sender, EventArgs e)
		{
			if (!bIsRegistered)
			{
				CheckRegistration();
			}
			
			if (bIsRegistered)
			{
				
				// The RawGps form gets this form, so it can reach its public members such as
				// WriteGpsInfo.
				RawGps rawGps = new RawGps(this);
				rawGps.Show();
			}
		}

		private void btnDayNightSwitcher_Click(object sender, EventArgs e)
		{
			if (!bIsRegistered)
			{
				CheckRegistration();
			}
			
			if (bIsRegistered)
			{
				
				if (bDayNightStarted)
				{
					bDayNightStarted = false;
					timerSwitch.Enabled = false;
				}
				else
				{
					bDayNightStarted = true;
					timerSwitch.Enabled = true;
				}
				// The switcher form opens on both start and stop clicks, after the timer state has
				// been toggled.
				DayNightSwitcher dayNightSwitcher = new DayNightSwitcher();
				dayNightSwitcher.Show();
			}
		
		}

		/// <summary>
		/// When the key file is missing or fails bCheckKey, the Key form is shown and bIsRegistered
		/// stays false, so the calling button does nothing this time; the next click checks again.
		/// </summary>
		public void CheckRegistration()
		{
			Key key = new Key();

			sfDirectory = "TomTom\\sdkregistry\\key.txt";
			if (!File.Exists(sfDirectory))
			{
				key.Show();
			}
			else
			{
				bIsRegistered = key.bCheckKey();

				if (!bIsRegistered)
				{
					key.Show();
				}
			}
			
		}

		public void myStartTracking()
		{
			WrapperTomTomApi TT = new WrapperTomTomApi();

			WrapperTomTomApi.TError iError = new WrapperTomTomApi.TError();
			WrapperTomTomApi.TVersion	iBufferVersion = new WrapperTomTomApi.TVersion();

			TT.GetApplicationVersion(ref iError, ref iBufferVersion);

			// A version string whose first character is 5 keeps the route under a top-level "itn"
			// folder; any other version uses "SD CARD\itn" if "SD CARD" exists, else "Storage
			// Card\itn".
			if (iBufferVersion.iVersion.Substring(0,1) == "5")
			{
				sfDirectory = "itn";
				sfRoute = "itn\\latestRoute.itn";
			}
			else
			{
				sfDirectory = "SD CARD";
				if (Directory.Exists(sfDirectory))
				{
					sfDirectory = "SD CARD\\itn";
					sfRoute = "SD CARD\\itn\\latestRoute.itn";
				}
				else
				{
					sfDirectory = "Storage Card\\itn";
					sfRoute = "Storage Card\\itn\\latestRoute.itn";
				}
			}

			if (!Directory.Exists(sfDirectory))
			{
				Directory.CreateDirectory(sfDirectory);
			}

			
			// Opening without append and closing at once creates the file, or empties an existing
			// one, before new points are appended.
			twRoute = new StreamWriter(sfRoute);
			twRoute.Close();

			// One pass runs immediately so the first point is recorded without waiting five
			// seconds for the timer.
			myTracking();

			timerTrack.Enabled = true;
		}

		public void myTracking()
		{
		
			ttnFlashMessage("      Tracking      ", 1000);

			if (ttnGetCurrentPositionInfo())
			{	
				WriteLocationInfo();
			}
		}

		public void timerTrack_EventProcessor(Object  myObject, EventArgs myEventArgs) 
		{
			// The timer is disabled while the pass runs and re-enabled afterwards, so the next
			// 5-second interval counts from the end of the slow SDK calls instead of stacking
			// ticks.
			lock(this)
			{
				timerTrack.Enabled = false;
			
				myTracking();
				

				timerTrack.Enabled = true;
			}
		}

		public void timerSwitch_EventProcessor(Object  myObject, EventArgs myEventArgs) 
		{
			lock(this)
			{
				timerSwitch.Enabled = false;
			
				DayNightSwitcher dns = new DayNightSwitcher();
				WrapperTomTomApi TT = new WrapperTomTomApi();

				WrapperTomTomApi.TError iError = new WrapperTomTomApi.TError();
				WrapperTomTomApi.ESettingAndValue eSAV = WrapperTomTomApi.ESettingAndValue.KCommandSoundOn; 

				// bIsDay starts false, so if the first check reports day, day colours are sent;
				// ticks with no change send nothing.
				bool bCompare = dns.IsDay();

				if (bCompare != bIsDay)
				{
					if (bCompare)
					{
						eSAV = WrapperTomTomApi.ESettingAndValue.KCommandDayColors;
						bIsDay = true;
					}
					else
					{
						eSAV = WrapperTomTomApi.ESettingAndValue.KCommandNightColors;
						bIsDay = false;
					}
					TT.ChangeSetting(ref iError, eSAV);
				}

				timerSwitch.Enabled = true;
			}
		}

		#region TomTomSdkWrapperNET

		public int ttnStopApplication()
		{
			WrapperTomTomApi	TT			= new WrapperTomTomApi();
			WrapperTomTomApi.TError	iError	= new WrapperTomTomApi.TError();

			return	TT.StopApplication(ref iError);	
		}

		public int ttnIsApplicationRunning()
		{
			WrapperTomTomApi	TT			= new WrapperTomTomApi();
			WrapperTomTomApi.TError	iError	= new WrapperTomTomApi.TError();
			
			return	TT.IsApplicationRunning(ref iError);
		}

		public void ttnFlashMessage(string sMsg, int iMilliseconds)
		{
			WrapperTomTomApi	TT			= new WrapperTomTomApi();
			WrapperTomTomApi.TError	iError	= new WrapperTomTomApi.TError();
			
			TT.FlashMessage(ref iError, sMsg, iMilliseconds);
		}

		public void ttnBringNavigatorToForeground()
		{
			WrapperTomTomApi	TT			= new WrapperTomTomApi();
			WrapperTomTomApi.TError	iError	= new WrapperTomTomApi.TError();
			
			TT.BringNavigatorToForeground(ref iError);
		}
		
		public bool ttnGetCurrentPositionInfo()
		{
			bool bSuccess = false;

			WrapperTomTomApi TT = new WrapperTomTomApi();
			
			WrapperTomTomApi.TError	iError = new WrapperTomTomApi.TError();
			WrapperTomTomApi.TCurrentPositionInfo	iPositionInfo	= new WrapperTomTomApi.TCurrentPositionInfo();
			
			WrapperTomTomApi.TLocationInfo	iLocationInfo	= new WrapperTomTomApi.TLocationInfo();
			
			TT.GetCurrentPosition(ref iError, ref iPositionInfo);
			
			// Raw coordinates are stored before the error check, so they hold the latest fix even
			// when the method returns false.
			sLongitude = iPositionInfo.iLongitude.ToString();
			sLatitude = iPositionInfo.iLatitude.ToString();
			
			// A fix counts only when the SDK reports no error and a receiving GPS status;
			// non-short-circuit & evaluates both sides.
			if (iError.iError == 0 & iPositionInfo.iStatus == WrapperTomTomApi.EGpsStatus.KGpsStatusReceiving)
			{
				// While tracking, success also needs a street lookup; otherwise the raw fix alone
				// is enough.
				if (bTrackingStarted)
				{
					// get incremental info
						
					TT.GetLocationInfo(ref iError, ref iLocationInfo, iPositionInfo.iLongitude, iPositionInfo.iLatitude);
					
					if (iError.iError == 0)
					{
						sLongitude = iLocationInfo.iLongitude.ToString();
						sLatitude = iLocationInfo.iLatitude.ToString();
						sStreet	   = iLocationInfo.iStreetName;
						sLocType   = iLocationInfo.iLocType.ToString();
	
						bSuccess = true;
					}
				}
				else
				{
					bSuccess = true;
				}
			}

			return bSuccess;
		}

		public void WriteLocationInfo()
		{

			// Writes only when the street differs from the last one written and the location
			// type's enum name is KStreetPos; e.g. streets A, A, B give two lines, one for A and
			// one for B.
			if (latestInfo.CompareTo(sStreet) != 0 &&  sLocType == "KStreetPos")
			{
				latestInfo = sStreet;

				// Line format is longitude|latitude|street|0|, with the coordinates in their raw
				// integer form from the SDK.
				sResponse = sLongitude + "|" + sLatitude + "|" + sStreet + "|0|";

				twRoute = new StreamWriter(sfRoute, true);
				twRoute.WriteLine(sResponse);
				twRoute.Close();

				sResponse = sLocType;
			}
		}
		public void WriteGpsInfo()
		{
			// Same format as route lines but with an empty street field, appended to the fixed
			// sfLogging path, which myStartTracking does not change.
			sResponse = sLongitude + "|" + sLatitude + "||0|";
			twRoute = new StreamWriter(sfLogging, true);
			twRoute.WriteLine(sResponse);
			twRoute.Close();
		}
		#endregion
	}
}
