/*
 * Checks WrapperTomTomApi against a Navigator object, one area of the API per test. Most calls
 * return 1 on success and 0 on failure, nav.Error carries a nonzero iError on failure, and results
 * come back through ref structures. Fixes is a list of pipe-separated records: longitude,
 * latitude, street, a 0 field, and optionally a city and postal code. Navigator hands them out as
 * GPS positions and also searches them for geocoding, location lookups and routing. Every call is
 * logged in nav.Calls as its name followed by its arguments, joined with pipes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

using TomTomSdkWrapperNET;
using Xunit;

namespace ToolsTools.Tests
{
	public class WrapperTomTomApiTests
	{
		/// <summary>
		/// Fixes 0 and 1 share Main Street and postal code 1234. Fix 3 has no street, no city and
		/// no postal code.
		/// </summary>
		private static readonly string[] Fixes =
		{
			"500000|5200000|Main Street|0|Springfield|1234|",
			"500100|5200050|Main Street|0|Springfield|1234|",
			"510000|5210000|High Road|0|Shelbyville|5678|",
			"520000|5220000||0|",
			"530000|5230000|Elm Road|0|Ogdenville|9012|"
		};

		[Fact]
		public void NavigatorControl()
		{
			using (Navigator nav = new Navigator())
			{
				// A successful stop returns 1. After it, IsApplicationRunning reports 0 until
				// StartApplication runs.
				Assert.Equal(1, nav.TT.StopApplication(ref nav.Error));
				Assert.Equal(0, nav.TT.IsApplicationRunning(ref nav.Error));
				Assert.Equal(1, nav.TT.StartApplication(ref nav.Error));
				Assert.Equal(1, nav.TT.IsApplicationRunning(ref nav.Error));
				Assert.Equal(1, nav.TT.BringNavigatorToForeground(ref nav.Error));
				Assert.Equal(1, nav.TT.SwitchToNavigatorView(ref nav.Error));
				// FlashMessage's return value is not checked here. Success is read from nav.Error,
				// and the call is logged with its text and duration.
				nav.TT.FlashMessage(ref nav.Error, "Hello", 1500);
				Assert.Equal(0, nav.Error.iError);
				Assert.Contains("TTNCF_FlashMessage|Hello|1500", nav.Calls);
				Assert.Contains("TTNCF_BringNavigatorToForeground", nav.Calls);
			}
		}

		[Fact]
		public void VersionsAndDeviceInfo()
		{
			using (Navigator nav = new Navigator())
			{
				// The version string is taken from NAVIGATOR_VERSION exactly as set, and the build
				// number only has to be positive.
				Environment.SetEnvironmentVariable("NAVIGATOR_VERSION", "5.42");
				WrapperTomTomApi.TVersion version = new WrapperTomTomApi.TVersion();
				Assert.Equal(1, nav.TT.GetApplicationVersion(ref nav.Error, ref version));
				Assert.Equal("5.42", version.iVersion);
				Assert.True(version.iBuildNumber > 0);

				WrapperTomTomApi.TDeviceId deviceId = new WrapperTomTomApi.TDeviceId();
				nav.TT.GetUniqueDeviceId(ref nav.Error, ref deviceId);
				string host = Dns.GetHostName();
				// The id is the host name cut to at most 32 characters, so a 40-character host
				// name gives its first 32. iDeviceIdLength matches the id's length.
				Assert.Equal(host.Substring(0, Math.Min(32, host.Length)), deviceId.iDeviceId);
				Assert.Equal(deviceId.iDeviceId.Length, deviceId.iDeviceIdLength);

				// The map path "Maps\Benelux" comes back as data set path "Maps" and name
				// "Benelux".
				nav.TT.SwitchMap(ref nav.Error, "Maps\\Benelux");
				WrapperTomTomApi.TDataSetInfo dataSet = new WrapperTomTomApi.TDataSetInfo();
				nav.TT.GetDataSetInfo(ref nav.Error, ref dataSet);
				Assert.Equal("Benelux", dataSet.iDataSetName);
				Assert.Equal("Maps", dataSet.iDataSetPath);
			}
		}

		[Fact]
		public void PositionAndLocationInfo()
		{
			// Only fixes 0 and 3 are given. The third read repeats the last fix, so once the list
			// is used up the position stays where it is.
			using (Navigator nav = new Navigator(Fixes[0], Fixes[3]))
			{
				WrapperTomTomApi.TCurrentPositionInfo position = new WrapperTomTomApi.TCurrentPositionInfo();
				long[] longitudes = new long[3];
				for (int i = 0; i < 3; i++)
				{
					Assert.Equal(1, nav.TT.GetCurrentPosition(ref nav.Error, ref position));
					Assert.Equal(WrapperTomTomApi.EGpsStatus.KGpsStatusReceiving, position.iStatus);
					longitudes[i] = position.iLongitude;
				}
				Assert.Equal(new long[] { 500000, 520000, 520000 }, longitudes);
				Assert.Equal(5220000, position.iLatitude);

				WrapperTomTomApi.TLocationInfo location = new WrapperTomTomApi.TLocationInfo();
				// The query lies 10 east and 20 north of fix 0. It returns that fix's street as a
				// street position, and the longitude reported is the fix's own, not the one
				// queried.
				Assert.Equal(1, nav.TT.GetLocationInfo(ref nav.Error, ref location, 500010, 5200020));
				Assert.Equal("Main Street", location.iStreetName);
				Assert.Equal(WrapperTomTomApi.ELocDataType.KStreetPos, location.iLocType);
				Assert.Equal(500000, location.iLongitude);
				// Only fixes 0 and 3 exist here, and 519000,5219000 lies 1000 from fix 3 on each
				// axis. The nearest fix therefore has no street, and the result is a map position
				// with an empty street name.
				nav.TT.GetLocationInfo(ref nav.Error, ref location, 519000, 5219000);
				Assert.Equal(WrapperTomTomApi.ELocDataType.KMapPosition, location.iLocType);
				Assert.Equal("", location.iStreetName);

				WrapperTomTomApi.TLocationInfoEx locationEx = new WrapperTomTomApi.TLocationInfoEx();
				// The extended lookup also returns the city from the matching fix.
				nav.TT.GetLocationInfoEx(ref nav.Error, ref locationEx, 500000, 5200000);
				Assert.Equal("Springfield", locationEx.iCityName);
				Assert.Equal("Main Street", locationEx.iStreetName);
			}
		}

		[Fact]
		public void NoGpsFixIsAnError()
		{
			using (Navigator nav = new Navigator())
			{
				WrapperTomTomApi.TCurrentPositionInfo position = new WrapperTomTomApi.TCurrentPositionInfo();
				// With no fixes, GetCurrentPosition returns 0, sets an error and reports the
				// general status. GeneratePoi relies on this case to refuse adding a POI.
				Assert.Equal(0, nav.TT.GetCurrentPosition(ref nav.Error, ref position));
				Assert.NotEqual(0, nav.Error.iError);
				Assert.Equal(WrapperTomTomApi.EGpsStatus.KGpsStatusGeneral, position.iStatus);
			}
		}

		[Fact]
		public void GeocodingFoundAndNotFound()
		{
			using (Navigator nav = new Navigator(Fixes))
			{
				WrapperTomTomApi.TGeocodeResult found = new WrapperTomTomApi.TGeocodeResult();
				// Geocode matches on city and street, and finds the fix whether the house number
				// is "12" or empty. A return status of 0 marks success.
				Assert.Equal(1, nav.TT.Geocode(ref nav.Error, ref found, "Shelbyville", "High Road", "12"));
				Assert.Equal(510000, found.iLongitude);
				Assert.Equal(5210000, found.iLatitude);
				Assert.Equal("Shelbyville", found.iCityName);
				Assert.Equal("High Road", found.iStreetName);
				Assert.Equal(0, found.iReturnStatus);
				Assert.Equal(1, nav.TT.Geocode(ref nav.Error, ref found, "Ogdenville", "Elm Road", ""));
				Assert.Equal("Elm Road", found.iStreetName);

				// Postal code 1234 belongs to the Main Street fixes, so the result names Main
				// Street.
				nav.TT.GeocodeByPostalCode(ref nav.Error, ref found, "NL", "1234", "");
				Assert.Equal("Main Street", found.iStreetName);

				WrapperTomTomApi.TGeocodeResult missing = new WrapperTomTomApi.TGeocodeResult();
				// Postal code 9999 matches no fix, so the call fails and sets an error. The test
				// checks only the KGeocodeFailure bit of iReturnStatus.
				Assert.Equal(0, nav.TT.GeocodeExtended(ref nav.Error, ref missing, "Springfield", "Main Street", "", "9999"));
				Assert.NotEqual(0, nav.Error.iError);
				Assert.Equal(WrapperTomTomApi.KGeocodeFailure, missing.iReturnStatus & WrapperTomTomApi.KGeocodeFailure);
			}
		}

		[Fact]
		public void NavigationAndRouteInfo()
		{
			using (Navigator nav = new Navigator(Fixes))
			{
				WrapperTomTomApi.TRouteInfo route = new WrapperTomTomApi.TRouteInfo();
				nav.TT.ClearRoute(ref nav.Error);
				// With no route planned, GetRouteInfo returns 0.
				Assert.Equal(0, nav.TT.GetRouteInfo(ref nav.Error, ref route));

				// The route runs from fix 0, the first position, to the geocoded High Road fix.
				// The status has all three flags set, and the enclosing box is the west, south,
				// east and north extremes of the two end points.
				Assert.Equal(1, nav.TT.NavigateToAddress(ref nav.Error, "Shelbyville", "High Road", "", ""));
				nav.TT.GetRouteInfo(ref nav.Error, ref route);
				Assert.Equal(WrapperTomTomApi.KDepartureSet | WrapperTomTomApi.KDestinationSet | WrapperTomTomApi.KRoutePlanned, route.iStatus);
				Assert.Equal(500000, route.iDeparture.iLongitude);
				Assert.Equal(5210000, route.iDestination.iLatitude);
				Assert.Equal(new long[] { 500000, 5200000, 510000, 5210000 },
					new[] { route.iEnclosingLongitudeW, route.iEnclosingLatitudeS, route.iEnclosingLongitudeE, route.iEnclosingLatitudeN });
				// 0.1 degree east and north at 52 degrees north is about 13.4 km in a straight line.
				Assert.InRange(route.iLength, 13000, 14000);
				Assert.InRange(route.iDuration, 900, 1000);
				// Before any movement, the remaining distance and time equal the whole route.
				Assert.Equal(route.iLength, route.iDistanceToDestination);
				Assert.Equal(route.iDuration, route.iTimeToDestination);

				// The first position taken is the departure itself; the next is nearer the destination.
				WrapperTomTomApi.TCurrentPositionInfo position = new WrapperTomTomApi.TCurrentPositionInfo();
				nav.TT.GetCurrentPosition(ref nav.Error, ref position);
				nav.TT.GetCurrentPosition(ref nav.Error, ref position);
				nav.TT.GetRouteInfo(ref nav.Error, ref route);
				// The remaining values must lie strictly between 0 and the full route, so the
				// position has moved but has not yet arrived.
				Assert.InRange(route.iDistanceToDestination, 1, route.iLength - 1);
				Assert.InRange(route.iTimeToDestination, 1, route.iDuration - 1);

				WrapperTomTomApi.TRouteCoordinates coordinates = new WrapperTomTomApi.TRouteCoordinates();
				nav.TT.GetRouteCoordinates(ref nav.Error, ref coordinates);
				Assert.Equal(2, coordinates.iNrCoordinates);

				// Navigating to a cleared favourite slot, or to postal code 0000, which no fix
				// has, returns 0. A valid address still succeeds afterwards.
				nav.TT.ClearFavorite(ref nav.Error, 9);
				Assert.Equal(0, nav.TT.NavigateToFavorite(ref nav.Error, 9));
				Assert.Equal(0, nav.TT.NavigateToPostalCode(ref nav.Error, "NL", "0000", ""));
				Assert.Equal(1, nav.TT.NavigateToAddress(ref nav.Error, "Ogdenville", "Elm Road", "", ""));
				nav.TT.ClearRoute(ref nav.Error);
				// Once the route is cleared, there are no route coordinates and the call returns
				// 0.
				Assert.Equal(0, nav.TT.GetRouteCoordinates(ref nav.Error, ref coordinates));
			}
		}

		[Fact]
		public void MapDisplay()
		{
			using (Navigator nav = new Navigator(Fixes))
			{
				Assert.Equal(1, nav.TT.ShowCoordinatesOnMap(ref nav.Error, 500000, 5200000));
				Assert.Equal(1, nav.TT.ShowRectangleOnMap(ref nav.Error, 1, 2, 3, 4));
				Assert.Equal(1, nav.TT.ShowPostalCodeOnMap(ref nav.Error, "NL", "5678", "7"));
				// Nowhere Lane matches no fix, so this call returns 0 but is still logged. Calls
				// holds exactly these four entries in order, and empty arguments stay as empty
				// fields between pipes.
				Assert.Equal(0, nav.TT.ShowAddressOnMap(ref nav.Error, "Springfield", "Nowhere Lane", "", ""));
				Assert.Equal(new[]
				{
					"TTNCF_ShowCoordinatesOnMap|500000|5200000",
					"TTNCF_ShowRectangleOnMap|1|2|3|4",
					"TTNCF_ShowPostalCodeOnMap|NL|5678|7",
					"TTNCF_ShowAddressOnMap|Springfield|Nowhere Lane||"
				}, nav.Calls);
			}
		}

		[Fact]
		public void Favourites()
		{
			using (Navigator nav = new Navigator(Fixes))
			{
				// Slot 3 is written and then read back field for field.
				Assert.Equal(1, nav.TT.SetFavorite(ref nav.Error, 3, "Home", "Where the heart is", 510000, 5210000));
				WrapperTomTomApi.TFavoriteInfo favorite = new WrapperTomTomApi.TFavoriteInfo();
				Assert.Equal(1, nav.TT.GetFavorite(ref nav.Error, ref favorite, 3));
				Assert.Equal("Home", favorite.iName);
				Assert.Equal("Where the heart is", favorite.iDescription);
				Assert.Equal(510000, favorite.iLongitude);
				Assert.Equal(5210000, favorite.iLatitude);

				Assert.Equal(1, nav.TT.NavigateToFavorite(ref nav.Error, 3));
				nav.TT.ClearFavorite(ref nav.Error, 3);
				// A cleared slot can no longer be read. Slot 10 is refused, while slots 0, 3 and 9
				// are used in these tests.
				Assert.Equal(0, nav.TT.GetFavorite(ref nav.Error, ref favorite, 3));
				Assert.Equal(0, nav.TT.SetFavorite(ref nav.Error, 10, "Out", "of range", 0, 0));
			}
		}

		[Fact]
		public void TextFieldFillingItsWidthIsReadWhole()
		{
			using (Navigator nav = new Navigator())
			{
				// The name field is 64 bytes: a longer name fills it with no NUL, and is cut there.
				string longName = new string('N', 60) + "ABCDEFGH";
				nav.TT.SetFavorite(ref nav.Error, 0, longName, "Short", 1, 2);
				WrapperTomTomApi.TFavoriteInfo favorite = new WrapperTomTomApi.TFavoriteInfo();
				nav.TT.GetFavorite(ref nav.Error, ref favorite, 0);
				// The 68-character name comes back as its first 64 characters, 60 'N's and then
				// "ABCD". The full-width field is read without needing a terminating NUL.
				Assert.Equal(longName.Substring(0, 64), favorite.iName);
				Assert.Equal("Short", favorite.iDescription);
			}
		}

		[Fact]
		public void StringOfEightCharactersArrivesWhole()
		{
			using (Navigator nav = new Navigator())
			{
				// Eight-character strings must arrive whole. The only file whose name contains
				// .ov2 is the one named, and its record reads lon|lat|name|value|.
				nav.TT.AddPoi(ref nav.Error, "pois.ov2", 1, 2, "12345678", "abcdefgh");
				Assert.Equal(new[] { "pois.ov2" }, Directory.GetFiles(".", "*.ov2*").Select(Path.GetFileName));
				Assert.Equal(new[] { "1|2|12345678|abcdefgh|" }, File.ReadAllLines("pois.ov2"));
			}
		}

		[Fact]
		public void UserPois()
		{
			using (Navigator nav = new Navigator())
			{
				// Before any POI has been added the file does not exist, so both deleting from it
				// and showing it return 0.
				Assert.Equal(0, nav.TT.DeleteAllPoi(ref nav.Error, "user.ov2"));
				Assert.Equal(0, nav.TT.MakeUserPoiVisible(ref nav.Error, "user.ov2", 1));
				nav.TT.AddPoi(ref nav.Error, "user.ov2", 100, 100, "A", "1");
				nav.TT.AddPoi(ref nav.Error, "user.ov2", 200, 200, "B", "2");
				nav.TT.AddPoi(ref nav.Error, "user.ov2", 300, 300, "C", "3");
				Assert.Equal(1, nav.TT.MakeUserPoiVisible(ref nav.Error, "user.ov2", 1));

				// The nearest POI to 190,210 is B at 200,200, so B is deleted. C, the nearest to
				// 290,280, moves to 900,950 and keeps its name and value.
				Assert.Equal(1, nav.TT.DeleteClosestPoi(ref nav.Error, "user.ov2", 190, 210));
				Assert.Equal(1, nav.TT.MoveClosestPoi(ref nav.Error, "user.ov2", 290, 280, 900, 950));
				Assert.Equal(new[] { "100|100|A|1|", "900|950|C|3|" }, File.ReadAllLines("user.ov2"));

				// DeleteAllPoi leaves the file existing but empty, and deleting the closest POI
				// from it then returns 0.
				Assert.Equal(1, nav.TT.DeleteAllPoi(ref nav.Error, "user.ov2"));
				Assert.Empty(File.ReadAllLines("user.ov2"));
				Assert.Equal(0, nav.TT.DeleteClosestPoi(ref nav.Error, "user.ov2", 0, 0));
			}
		}

		[Fact]
		public void Settings()
		{
			using (Navigator nav = new Navigator())
			{
				// Each setting call is logged with the numeric value of its enum:
				// KCommandNightColors as 2, KPropertyVoiceVolume as 2, and KPoiTypeYachtBasin as
				// 62.
				nav.TT.ChangeSetting(ref nav.Error, WrapperTomTomApi.ESettingAndValue.KCommandNightColors);
				nav.TT.SetNavigatorProperty(ref nav.Error, WrapperTomTomApi.EProperty.KPropertyVoiceVolume, 7);
				nav.TT.MakePoiVisible(ref nav.Error, WrapperTomTomApi.EPoiTypeCode.KPoiTypeYachtBasin, 0);
				nav.TT.SetRouteSummaryVisible(ref nav.Error, 1);
				Assert.Equal(new[]
				{
					"TTNCF_ChangeSetting|2",
					"TTNCF_SetNavigatorProperty|2|7",
					"TTNCF_MakePoiVisible|62|0",
					"TTNCF_SetRouteSummaryVisible|1"
				}, nav.Calls);
			}
		}

		[Fact]
		public void GpsInputAndOutput()
		{
			using (Navigator nav = new Navigator(Fixes))
			{
				WrapperTomTomApi.TExternalGPSResult external = new WrapperTomTomApi.TExternalGPSResult();
				// Enabling external input reports success in iResult as well as in the return
				// value. Raw output is logged with its port name.
				Assert.Equal(1, nav.TT.EnableExternalGPSInput(ref nav.Error, ref external));
				Assert.Equal(1, external.iResult);
				Assert.Equal(1, nav.TT.DisableExternalGPSInput(ref nav.Error));
				Assert.Equal(1, nav.TT.EnableRawGPSOutput(ref nav.Error, "COM4"));
				Assert.Equal(1, nav.TT.DisableRawGPSOutput(ref nav.Error));
				// GetGPSFeedFile returns the number of fixes given to Navigator, which is 5 here.
				Assert.Equal(Fixes.Length, nav.TT.GetGPSFeedFile());
				Assert.Contains("TTNCF_EnableRawGPSOutput|COM4", nav.Calls);
			}
		}
	}
}
