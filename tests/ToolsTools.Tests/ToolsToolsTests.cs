/*
 * Exercises ToolsTools and its tool forms against a Navigator created in a using block for each
 * test. Navigator exposes the wrapper as TT, records each wrapper call in Calls, and returns open
 * forms through Navigator.Open. Private handlers are reached by reflection through Invoke, and
 * buttons through Click. Files are written and read by relative paths, while fix.txt is passed as
 * Path.Combine(nav.Folder, ...), so the tests assume the current directory is nav.Folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Xunit;

namespace ToolsTools.Tests
{
	/// <summary>
	/// The program's jobs, through ToolsTools as Main creates it. The tools sit behind the
	/// registration check, so these tests construct the tool screens and call the tracking and
	/// timer methods directly.
	/// </summary>
	public class ToolsToolsTests
	{
		/// <summary>
		/// Finds a private instance handler by name and calls it with a null sender and empty args,
		/// as an event would. A misspelled name makes GetMethod return null, and the test then
		/// fails with a NullReferenceException.
		/// </summary>
		private static void Invoke(object form, string handler)
		{
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Looks up the button by its Name among the form's top-level controls. PerformClick raises
		/// Click only when the button can be selected, so a form the test builds itself is shown
		/// first.
		/// </summary>
		private static void Click(Form form, string button)
		{
			((Button)form.Controls[button]).PerformClick();
		}

		[Fact]
		public void StartBringsStoppedNavigatorToForeground()
		{
			using (Navigator nav = new Navigator())
			{
				// With the navigator stopped, the ToolsTools constructor has to bring it forward
				// itself. Construction is also expected to create the folder that holds the key
				// file.
				nav.TT.StopApplication(ref nav.Error);
				new ToolsTools();
				Assert.Contains("TTNCF_BringNavigatorToForeground", nav.Calls);
				Assert.True(Directory.Exists("TomTom\\sdkregistry"));
			}
		}

		[Fact]
		public void ToolsStayShutWithoutValidKey()
		{
			using (Navigator nav = new Navigator())
			{
				ToolsTools main = new ToolsTools();
				// With no key file, asking for a tool must open the Key form instead of the tool.
				Invoke(main, "btnGeneratePoi_Click");
				Assert.NotNull(Navigator.Open<Key>());
				Assert.Null(Navigator.Open<GeneratePoi>());
				Navigator.Open<Key>().Close();

				// This key file exists but does not hold this device's derived key, so the tracker
				// must stay off and no Tracking message may be flashed.
				File.WriteAllText("TomTom\\sdkregistry\\key.txt", "0123456789ABCDEF");
				Invoke(main, "btnTracker_Click");
				Key key = Navigator.Open<Key>();
				Assert.False(key.bCheckKey());
				Assert.False(ToolsTools.bTrackingStarted);
				Assert.DoesNotContain("TTNCF_FlashMessage|      Tracking      |1000", nav.Calls);
			}
		}

		[Fact]
		public void KeyScreenRefusesEmptyKeyAndSavesTypedOne()
		{
			using (Navigator nav = new Navigator())
			{
				new ToolsTools().CheckRegistration();
				Key key = Navigator.Open<Key>();
				Assert.NotEqual("", key.Controls["lblDeviceId"].Text);
				// StartsWith takes the expected prefix first, so this asserts that the shown
				// device id is a prefix of the host name.
				Assert.StartsWith(key.Controls["lblDeviceId"].Text, System.Net.Dns.GetHostName());

				// Whitespace-only input is refused: a message appears and no file is written.
				key.Controls["txtKey"].Text = "  ";
				Click(key, "btnSave");
				Assert.NotEqual("", key.Controls["lblMessage"].Text);
				Assert.False(File.Exists("TomTom\\sdkregistry\\key.txt"));

				key.Controls["txtKey"].Text = "TYPED-KEY";
				Click(key, "btnSave");
				// The typed key is saved exactly as typed and does not match the derived key, so
				// bCheckKey is false even though Save closed the form.
				Assert.Equal("TYPED-KEY", File.ReadAllText("TomTom\\sdkregistry\\key.txt"));
				Assert.False(key.bCheckKey());
				Assert.Null(Navigator.Open<Key>());
			}
		}

		[Fact]
		public void TrackingWritesOneLinePerStreetChange()
		{
			// The four fixes are First Street twice, then one with no street, then Second Street.
			using (Navigator nav = new Navigator(
				"1000|2000|First Street|0|", "1010|2010|First Street|0|", "1020|2020||0|", "1030|2030|Second Street|0|"))
			{
				ToolsTools main = new ToolsTools();
				ToolsTools.bTrackingStarted = true;
				main.myStartTracking();
				// Starting takes the first fix and the three ticks take the rest. Only two lines
				// are expected, because a repeated street and an empty street add no line.
				for (int i = 0; i < 3; i++)
				{
					main.timerTrack_EventProcessor(null, EventArgs.Empty);
				}
				Assert.Equal(new[] { "1000|2000|First Street|0|", "1030|2030|Second Street|0|" },
					File.ReadAllLines("Storage Card\\itn\\latestRoute.itn"));
				Assert.True(ToolsTools.timerTrack.Enabled);

				// Starting tracking again leaves the route file empty.
				main.myStartTracking();
				Assert.Empty(File.ReadAllLines("Storage Card\\itn\\latestRoute.itn"));

				// With NAVIGATOR_VERSION at 5.3, a new ToolsTools writes its route under itn
				// instead of Storage Card\itn. The file then holds only the Second Street fix,
				// which Navigator keeps returning once its list is used up.
				Environment.SetEnvironmentVariable("NAVIGATOR_VERSION", "5.3");
				main = new ToolsTools();
				ToolsTools.bTrackingStarted = true;
				main.myStartTracking();
				Assert.Equal(new[] { "1030|2030|Second Street|0|" }, File.ReadAllLines("itn\\latestRoute.itn"));
			}
		}

		[Fact]
		public void GpsLoggingAppendsFixesWhileOn()
		{
			// The logged lines have an empty street even where the fix names one. Two ticks while
			// logging is on give two lines, and the tick after Stop adds nothing.
			using (Navigator nav = new Navigator("1000|2000|First Street|0|", "1010|2010|First Street|0|", "1020|2020||0|"))
			{
				RawGps rawGps = new RawGps(new ToolsTools());
				rawGps.Show();
				Click(rawGps, "btnLogging");
				Assert.Equal("GPS logging is on", rawGps.Controls["lblState"].Text);
				rawGps.timerLog_EventProcessor(null, EventArgs.Empty);
				rawGps.timerLog_EventProcessor(null, EventArgs.Empty);
				Click(rawGps, "btnLogging");
				rawGps.timerLog_EventProcessor(null, EventArgs.Empty);

				Assert.True(Directory.Exists("Storage Card\\itn"));
				Assert.Equal(new[] { "1000|2000||0|", "1010|2010||0|" }, File.ReadAllLines("Storage Card\\itn\\latestGpsLog.itn"));
			}
		}

		[Fact]
		public void DayNightTickSendsColoursOnlyOnChange()
		{
			using (Navigator nav = new Navigator())
			{
				ToolsTools main = new ToolsTools();
				bool bDay = new DayNightSwitcher().IsDay();
				// bIsDay is set to the opposite of the clock, so the first tick sees a change and
				// sends one ChangeSetting, and the second tick sends none. The value is 3 when it
				// is day and 2 when it is night.
				typeof(ToolsTools).GetField("bIsDay", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, !bDay);

				main.timerSwitch_EventProcessor(null, EventArgs.Empty);
				main.timerSwitch_EventProcessor(null, EventArgs.Empty);
				Assert.Equal(new[] { "TTNCF_ChangeSetting|" + (bDay ? 3 : 2) },
					nav.Calls.Where(call => call.StartsWith("TTNCF_ChangeSetting")));
			}
		}

		[Fact]
		public void GeneratePoiAddsNamedPoiAtCurrentPosition()
		{
			using (Navigator nav = new Navigator())
			{
				GeneratePoi generatePoi = new GeneratePoi();
				generatePoi.Show();
				Click(generatePoi, "btnGenerate");
				Assert.Equal("Please type a name for the POI.", generatePoi.Controls["lblMessage"].Text);

				// A name is now given, but Navigator has no fixes, so the position call fails and
				// no POI file is created.
				generatePoi.Controls["txtName"].Text = "Harbour";
				Click(generatePoi, "btnGenerate");
				Assert.Equal("No GPS position: no POI added.", generatePoi.Controls["lblMessage"].Text);
				Assert.False(File.Exists(GeneratePoi.sfPoiFile));

				// NAVIGATOR_GPS points Navigator at this fix file, so the next Generate gets a
				// position. The stored line reads longitude|latitude|name|ticks|.
				File.WriteAllText("fix.txt", "4000|5000|Quay|0|\n");
				Environment.SetEnvironmentVariable("NAVIGATOR_GPS", Path.Combine(nav.Folder, "fix.txt"));
				Click(generatePoi, "btnGenerate");
				Assert.Matches(@"^4000\|5000\|Harbour\|\d+\|$", File.ReadAllLines(GeneratePoi.sfPoiFile).Single());
			}
		}

		[Fact]
		public void AboutShowsNameAndVersion()
		{
			using (Navigator nav = new Navigator())
			{
				// The name is the assembly name, and the version line uses Version's default
				// string form.
				Invoke(new ToolsTools(), "btnAbout_Click");
				About about = Navigator.Open<About>();
				Assert.Equal("ToolsTools", about.Controls["lblName"].Text);
				Assert.Equal("Version " + typeof(ToolsTools).Assembly.GetName().Version, about.Controls["lblVersion"].Text);
			}
		}

		[Fact]
		public void CancelReturnsToRunningNavigator()
		{
			using (Navigator nav = new Navigator())
			{
				Invoke(new ToolsTools(), "btnCancel_Click");
				Assert.Equal("TTNCF_BringNavigatorToForeground", nav.Calls.Last());
			}
		}

		[Fact]
		public void ExitStopsNavigator()
		{
			using (Navigator nav = new Navigator())
			{
				// After exit, Navigator reports the application as not running (0).
				Invoke(new ToolsTools(), "btnExit_Click");
				Assert.Contains("TTNCF_StopApplication", nav.Calls);
				Assert.Equal(0, nav.TT.IsApplicationRunning(ref nav.Error));
			}
		}
	}
}
