/*
 * Gives each test its own temporary working folder, points NAVIGATOR_LOG (and, when fixes are
 * given, NAVIGATOR_GPS) into it, then starts the application. Calls reads that log back, and
 * Dispose closes forms, stops two timers and restores the earlier directory before deleting the
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using TomTomSdkWrapperNET;

namespace ToolsTools.Tests
{
	/// <summary>
	/// One test's world: a new temporary working folder, the stand-in's call log in it, an
	/// optional file of GPS fixes (NAVIGATOR_GPS), and a running navigator.
	/// </summary>
	public sealed class Navigator : IDisposable
	{
		private readonly string previousFolder = Directory.GetCurrentDirectory();
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "toolstools-" + Guid.NewGuid().ToString("N"));
		public readonly WrapperTomTomApi TT = new WrapperTomTomApi();
		public WrapperTomTomApi.TError Error = new WrapperTomTomApi.TError();

		public Navigator(params string[] fixes)
		{
			Directory.CreateDirectory(Folder);
			Directory.SetCurrentDirectory(Folder);
			Environment.SetEnvironmentVariable("NAVIGATOR_LOG", Path.Combine(Folder, "navigator.log"));
			// Cleared so values set by an earlier test in the same process don't carry over.
			Environment.SetEnvironmentVariable("NAVIGATOR_VERSION", null);
			Environment.SetEnvironmentVariable("NAVIGATOR_GPS", null);
			if (fixes.Length > 0)
			{
				File.WriteAllLines(Path.Combine(Folder, "gps.txt"), fixes);
				Environment.SetEnvironmentVariable("NAVIGATOR_GPS", Path.Combine(Folder, "gps.txt"));
			}
			TT.StartApplication(ref Error);
			// Removes what startup logged, so Calls shows only later calls.
			File.Delete(Path.Combine(Folder, "navigator.log"));
		}

		/// <summary>The calls the stand-in has logged, one line each.</summary>
		public string[] Calls
		{
			get
			{
				string log = Path.Combine(Folder, "navigator.log");
				// With no log yet, e.g. nothing called since startup, this gives an empty array.
				return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
			}
		}

		public static T Open<T>() where T : Form
		{
			// Null when no form of type T is open; throws when two are.
			return Application.OpenForms.OfType<T>().SingleOrDefault();
		}

		public void Dispose()
		{
			// ToList copies first, since closing a form changes OpenForms during the loop.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			{
				form.Close();
			}
			ToolsTools.timerTrack.Enabled = false;
			ToolsTools.timerSwitch.Enabled = false;
			// Leaves Folder first, because the current directory can't be deleted on Windows.
			Directory.SetCurrentDirectory(previousFolder);
			Directory.Delete(Folder, true);
		}
	}
}
