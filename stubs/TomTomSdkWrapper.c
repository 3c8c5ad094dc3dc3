/*
 * Stand-in for the navigator's native TomTomSdkWrapper.dll.
 *
 * The navigator is a device and host program that a development machine lacks. This small
 * library exports the TTNCF_* functions that WrapperTomTomApi declares, with the same
 * arguments, so that the toolbox runs without it. It is not the navigator: it has no map and
 * renders nothing. It keeps the navigator's state in memory, so that what one call sets another
 * returns, and writes each result block in the layout the wrapper decodes.
 *
 * Built as libTomTomSdkWrapper.so, the name Mono loads for DllImport("TomTomSdkWrapper.dll").
 *
 * Settings, environment variables read when used:
 *   NAVIGATOR_GPS      a text file of GPS fixes, one a line: longitude|latitude|street|flag|
 *                      with two optional fields after it, city|postcode|
 *   NAVIGATOR_VERSION  the navigator's application version text (default "6.0")
 *   NAVIGATOR_LOG      a file to which every call appends one line: the export's name and
 *                      its arguments, separated by |
 *
 * Coordinates are ints in 1/100000 degree. A call returns 1 and sets the error to 0 on
 * success; it returns 0 and sets a non-zero error on failure.
 */
#include <math.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define STUB_VERSION "1.0"
#define STUB_BUILD 1
#define DEFAULT_VERSION "6.0"
#define FAVORITES 10
#define STRAIGHT_LINE_KMH 50

/* Error codes of the stand-in. */
enum { ENone = 0, ENoFix, ENotFound, EEmptyFavorite, ENoRoute, ENoPoiFile, EBadIndex };

/* The flags and location types the wrapper defines. */
enum { KMapPosition = 0, KStreetPos = 3 };
enum { KGeocodeFailure = 0x0008 };
enum { KDepartureSet = 0x0001, KDestinationSet = 0x0002, KRoutePlanned = 0x0008 };

typedef struct {
	int lon, lat;
	char street[128], city[128], postcode[32];
} Fix;

typedef struct {
	int used, lon, lat;
	char name[64], description[128];
} Favorite;

static struct {
	int running;
	int foreground;
	int navigator_view;
	char message[256];
	int message_ms;
	int last_setting;
	int property[5];
	int poi_visible[64];
	int user_poi_visible;
	int route_summary_visible;
	int external_gps;
	int raw_gps;
	char raw_gps_param[256];
	char map[256];
	int shown[4];
	int route, departure[2], destination[2];
	Favorite favorite[FAVORITES];
	char gps_path[1024];
	int fix_taken;
} nav = {
	.running = 1, .foreground = 1, .navigator_view = 1, .user_poi_visible = 1,
	.route_summary_visible = 1, .map = "Storage Card\\Map", .fix_taken = -1
};

static Fix *fixes;
static int nfixes;

static void log_call(const char *format, ...)
{
	const char *path = getenv("NAVIGATOR_LOG");
	FILE *f;
	va_list args;
	if (!path || !*path || !(f = fopen(path, "a")))
		return;
	va_start(args, format);
	vfprintf(f, format, args);
	va_end(args);
	fputc('\n', f);
	fclose(f);
}

static int result(int *err, int code)
{
	*err = code;
	return code == ENone;
}

static void put_int(unsigned char *buf, int offset, int value)
{
	memcpy(buf + offset, &value, sizeof value);
}

/* A text field of fixed width: cut at the width, NUL-padded when shorter. */
static void put_text(unsigned char *buf, int offset, int width, const char *text)
{
	size_t length = strlen(text);
	memset(buf + offset, 0, width);
	memcpy(buf + offset, text, length < (size_t)width ? length : (size_t)width);
}

static void copy_text(char *dst, size_t size, const char *src)
{
	snprintf(dst, size, "%s", src);
}

/* Splits off the next |-terminated field of a line; empty fields are kept. */
static char *next_field(char **cursor)
{
	char *start = *cursor, *bar;
	if (!start)
		return "";
	bar = strpbrk(start, "|\r\n");
	if (bar && *bar == '|') {
		*bar = 0;
		*cursor = bar + 1;
	} else {
		if (bar)
			*bar = 0;
		*cursor = NULL;
	}
	return start;
}

/* Reads NAVIGATOR_GPS afresh; a new file starts again at its first fix. */
static int load_fixes(void)
{
	const char *path = getenv("NAVIGATOR_GPS");
	char line[1024];
	FILE *f;
	nfixes = 0;
	if (!path || !*path) {
		nav.gps_path[0] = 0;
		return 0;
	}
	if (strcmp(path, nav.gps_path) != 0) {
		copy_text(nav.gps_path, sizeof nav.gps_path, path);
		nav.fix_taken = -1;
	}
	if (!(f = fopen(path, "r")))
		return 0;
	while (fgets(line, sizeof line, f)) {
		char *cursor = line, *lon, *lat;
		Fix fix;
		lon = next_field(&cursor);
		lat = next_field(&cursor);
		if (!*lon || !*lat)
			continue;
		fix.lon = atoi(lon);
		fix.lat = atoi(lat);
		copy_text(fix.street, sizeof fix.street, next_field(&cursor));
		next_field(&cursor); /* the flag */
		copy_text(fix.city, sizeof fix.city, next_field(&cursor));
		copy_text(fix.postcode, sizeof fix.postcode, next_field(&cursor));
		fixes = realloc(fixes, (nfixes + 1) * sizeof *fixes);
		fixes[nfixes++] = fix;
	}
	fclose(f);
	if (nav.fix_taken >= nfixes)
		nav.fix_taken = nfixes - 1;
	return nfixes;
}

static long long distance2(int lon1, int lat1, int lon2, int lat2)
{
	long long dx = (long long)lon1 - lon2, dy = (long long)lat1 - lat2;
	return dx * dx + dy * dy;
}

/* Metres in a straight line: 1/100000 degree is 1.1132 m of latitude; longitude shrinks with the cosine. */
static double metres(int lon1, int lat1, int lon2, int lat2)
{
	double dy = (lat2 - lat1) * 1.1132;
	double dx = (lon2 - lon1) * 1.1132 * cos((lat1 + lat2) / 2.0 / 100000.0 * M_PI / 180.0);
	return sqrt(dx * dx + dy * dy);
}

static int nearest_fix(int lon, int lat)
{
	int i, best = -1;
	for (i = 0; i < nfixes; i++)
		if (best < 0 || distance2(lon, lat, fixes[i].lon, fixes[i].lat) < distance2(lon, lat, fixes[best].lon, fixes[best].lat))
			best = i;
	return best;
}

/* The first fix that matches; a NULL or empty city or postcode is not compared. */
static int find_fix(const char *city, const char *street, const char *postcode)
{
	int i;
	load_fixes();
	for (i = 0; i < nfixes; i++)
		if ((!street || strcasecmp(street, fixes[i].street) == 0)
			&& (!city || !*city || strcasecmp(city, fixes[i].city) == 0)
			&& (!postcode || !*postcode || strcasecmp(postcode, fixes[i].postcode) == 0))
			return i;
	return -1;
}

static int write_geocode(int *err, unsigned char *buf, int found)
{
	if (found < 0) {
		put_int(buf, 8, KGeocodeFailure);
		return result(err, ENotFound);
	}
	put_int(buf, 0, fixes[found].lon);
	put_int(buf, 4, fixes[found].lat);
	put_int(buf, 8, 0);
	put_text(buf, 12, 128, fixes[found].city);
	put_text(buf, 140, 128, fixes[found].street);
	return result(err, ENone);
}

/* Plans a straight-line route from the current fix, among the fixes loaded, to the target. */
static int plan_route(int *err, int lon, int lat)
{
	int from;
	if (!nfixes)
		return result(err, ENoFix);
	from = nav.fix_taken < 0 ? 0 : nav.fix_taken;
	nav.departure[0] = fixes[from].lon;
	nav.departure[1] = fixes[from].lat;
	nav.destination[0] = lon;
	nav.destination[1] = lat;
	nav.route = 1;
	return result(err, ENone);
}

static int plan_route_to_fix(int *err, int found)
{
	if (found < 0)
		return result(err, ENotFound);
	return plan_route(err, fixes[found].lon, fixes[found].lat);
}

static int show_on_map(int *err, int w, int s, int e, int n)
{
	nav.shown[0] = w;
	nav.shown[1] = s;
	nav.shown[2] = e;
	nav.shown[3] = n;
	nav.navigator_view = 0;
	return result(err, ENone);
}

static int show_fix_on_map(int *err, int found)
{
	if (found < 0)
		return result(err, ENotFound);
	return show_on_map(err, fixes[found].lon, fixes[found].lat, fixes[found].lon, fixes[found].lat);
}

static int write_location(int *err, unsigned char *buf, int lon, int lat, int with_city)
{
	int i;
	load_fixes();
	if ((i = nearest_fix(lon, lat)) < 0)
		return result(err, ENoFix);
	put_int(buf, 0, fixes[i].lon);
	put_int(buf, 4, fixes[i].lat);
	put_int(buf, 8, fixes[i].street[0] ? KStreetPos : KMapPosition);
	put_text(buf, 12, 128, fixes[i].street);
	if (with_city)
		put_text(buf, 148, 128, fixes[i].city);
	return result(err, ENone);
}

static void write_version(unsigned char *buf, const char *version)
{
	put_text(buf, 0, 16, version);
	put_int(buf, 16, STUB_BUILD);
}

static char *line_end(char *line)
{
	char *newline = strchr(line, '\n');
	return newline ? newline + 1 : line + strlen(line);
}

/* Removes the POI line nearest the coordinates, or moves it when moveto is given. */
static int edit_closest_poi(int *err, const char *file, int lon, int lat, const int *moveto)
{
	char *text, *line, *nearest = NULL, *rest;
	long size;
	long long best = 0;
	FILE *f = fopen(file, "r");
	if (!f)
		return result(err, ENoPoiFile);
	fseek(f, 0, SEEK_END);
	size = ftell(f);
	rewind(f);
	text = calloc(size + 1, 1);
	size = fread(text, 1, size, f);
	fclose(f);
	for (line = text; *line; line = line_end(line)) {
		int plon, plat;
		if (sscanf(line, "%d|%d|", &plon, &plat) == 2 && (!nearest || distance2(lon, lat, plon, plat) < best)) {
			nearest = line;
			best = distance2(lon, lat, plon, plat);
		}
	}
	if (!nearest) {
		free(text);
		return result(err, ENotFound);
	}
	rest = line_end(nearest);
	f = fopen(file, "w");
	fwrite(text, 1, nearest - text, f);
	if (moveto) {
		char *name = strchr(strchr(nearest, '|') + 1, '|') + 1;
		fprintf(f, "%d|%d|%.*s", moveto[0], moveto[1], (int)(rest - name), name);
	}
	fputs(rest, f);
	fclose(f);
	free(text);
	return result(err, ENone);
}

/* Navigator control */

int TTNCF_StartApplication(int *err)
{
	log_call("TTNCF_StartApplication");
	nav.running = 1;
	return result(err, ENone);
}

int TTNCF_StopApplication(int *err)
{
	log_call("TTNCF_StopApplication");
	nav.running = 0;
	nav.foreground = 0;
	return result(err, ENone);
}

int TTNCF_IsApplicationRunning(int *err)
{
	log_call("TTNCF_IsApplicationRunning");
	*err = ENone;
	return nav.running;
}

int TTNCF_BringNavigatorToForeground(int *err)
{
	log_call("TTNCF_BringNavigatorToForeground");
	nav.foreground = 1;
	return result(err, ENone);
}

int TTNCF_TomTomApplicationToForeground(void)
{
	log_call("TTNCF_TomTomApplicationToForeground");
	nav.foreground = 1;
	return 1;
}

int TTNCF_SwitchToNavigatorView(int *err)
{
	log_call("TTNCF_SwitchToNavigatorView");
	nav.navigator_view = 1;
	return result(err, ENone);
}

int TTNCF_FlashMessage(int *err, const char *message, int milliseconds)
{
	log_call("TTNCF_FlashMessage|%s|%d", message, milliseconds);
	copy_text(nav.message, sizeof nav.message, message);
	nav.message_ms = milliseconds;
	return result(err, ENone);
}

/* Versions and device information */

int TTNCF_GetApplicationVersion(int *err, unsigned char *buf)
{
	const char *version = getenv("NAVIGATOR_VERSION");
	log_call("TTNCF_GetApplicationVersion");
	write_version(buf, version && *version ? version : DEFAULT_VERSION);
	return result(err, ENone);
}

int TTNCF_GetSDKVersion(int *err, unsigned char *buf)
{
	log_call("TTNCF_GetSDKVersion");
	write_version(buf, STUB_VERSION);
	return result(err, ENone);
}

int TTNCF_GetDataSetInfo(int *err, unsigned char *buf)
{
	const char *slash = strrchr(nav.map, '\\');
	log_call("TTNCF_GetDataSetInfo");
	if (!slash)
		slash = strrchr(nav.map, '/');
	put_text(buf, 0, 128, slash ? slash + 1 : nav.map);
	if (slash)
		memcpy(buf + 128, nav.map, slash - nav.map < 128 ? slash - nav.map : 128);
	put_int(buf, 256, 0);
	put_int(buf, 260, STUB_BUILD);
	return result(err, ENone);
}

int TTNCF_GetUniqueDeviceId(int *err, unsigned char *buf)
{
	char host[256] = "";
	log_call("TTNCF_GetUniqueDeviceId");
	gethostname(host, sizeof host - 1);
	put_text(buf, 0, 32, host);
	put_int(buf, 32, strlen(host) < 32 ? (int)strlen(host) : 32);
	return result(err, ENone);
}

/* Position and location information */

int TTNCF_GetCurrentPosition(int *err, unsigned char *buf)
{
	int previous, direction = 0;
	log_call("TTNCF_GetCurrentPosition");
	if (!load_fixes())
		return result(err, ENoFix);
	previous = nav.fix_taken;
	if (nav.fix_taken < nfixes - 1)
		nav.fix_taken++;
	if (previous >= 0 && distance2(fixes[previous].lon, fixes[previous].lat, fixes[nav.fix_taken].lon, fixes[nav.fix_taken].lat) > 0)
		direction = ((int)lround(atan2(fixes[nav.fix_taken].lon - fixes[previous].lon, fixes[nav.fix_taken].lat - fixes[previous].lat) * 180 / M_PI) + 360) % 360;
	put_int(buf, 0, 1);
	put_int(buf, 4, fixes[nav.fix_taken].lon);
	put_int(buf, 8, fixes[nav.fix_taken].lat);
	put_int(buf, 12, 0); /* the fixes carry no times, so no speed */
	put_int(buf, 16, direction);
	return result(err, ENone);
}

int TTNCF_GetLocationInfo(int *err, unsigned char *buf, int lon, int lat)
{
	log_call("TTNCF_GetLocationInfo|%d|%d", lon, lat);
	return write_location(err, buf, lon, lat, 0);
}

int TTNCF_GetLocationInfoEx(int *err, unsigned char *buf, int lon, int lat)
{
	log_call("TTNCF_GetLocationInfoEx|%d|%d", lon, lat);
	return write_location(err, buf, lon, lat, 1);
}

/* Geocoding */

int TTNCF_Geocode(int *err, unsigned char *buf, const char *city, const char *street, const char *houseNr)
{
	log_call("TTNCF_Geocode|%s|%s|%s", city, street, houseNr);
	return write_geocode(err, buf, find_fix(city, street, NULL));
}

int TTNCF_GeocodeExtended(int *err, unsigned char *buf, const char *city, const char *street, const char *houseNr, const char *postcode)
{
	log_call("TTNCF_GeocodeExtended|%s|%s|%s|%s", city, street, houseNr, postcode);
	return write_geocode(err, buf, find_fix(city, street, postcode));
}

int TTNCF_GeocodeByPostalCode(int *err, unsigned char *buf, const char *country, const char *postcode, const char *houseNr)
{
	log_call("TTNCF_GeocodeByPostalCode|%s|%s|%s", country, postcode, houseNr);
	return write_geocode(err, buf, *postcode ? find_fix(NULL, NULL, postcode) : -1);
}

/* Navigation and route information */

int TTNCF_NavigateToCoordinates(int *err, int lon, int lat, const char *name)
{
	log_call("TTNCF_NavigateToCoordinates|%d|%d|%s", lon, lat, name);
	load_fixes();
	return plan_route(err, lon, lat);
}

int TTNCF_NavigateToFavorite(int *err, int index)
{
	log_call("TTNCF_NavigateToFavorite|%d", index);
	if (index < 0 || index >= FAVORITES)
		return result(err, EBadIndex);
	if (!nav.favorite[index].used)
		return result(err, EEmptyFavorite);
	load_fixes();
	return plan_route(err, nav.favorite[index].lon, nav.favorite[index].lat);
}

int TTNCF_NavigateToAddress(int *err, const char *city, const char *street, const char *houseNr, const char *postcode)
{
	log_call("TTNCF_NavigateToAddress|%s|%s|%s|%s", city, street, houseNr, postcode);
	return plan_route_to_fix(err, find_fix(city, street, postcode));
}

int TTNCF_NavigateToPostalCode(int *err, const char *country, const char *postcode, const char *houseNr)
{
	log_call("TTNCF_NavigateToPostalCode|%s|%s|%s", country, postcode, houseNr);
	return plan_route_to_fix(err, *postcode ? find_fix(NULL, NULL, postcode) : -1);
}

int TTNCF_GetRouteInfo(int *err, unsigned char *buf)
{
	int w, s, e, n, lon, lat;
	double length, to_go;
	log_call("TTNCF_GetRouteInfo");
	if (!nav.route)
		return result(err, ENoRoute);
	w = nav.departure[0] < nav.destination[0] ? nav.departure[0] : nav.destination[0];
	e = nav.departure[0] < nav.destination[0] ? nav.destination[0] : nav.departure[0];
	s = nav.departure[1] < nav.destination[1] ? nav.departure[1] : nav.destination[1];
	n = nav.departure[1] < nav.destination[1] ? nav.destination[1] : nav.departure[1];
	length = metres(nav.departure[0], nav.departure[1], nav.destination[0], nav.destination[1]);
	/* From the last fix taken; the departure when none was taken yet. */
	lon = nav.fix_taken < 0 ? nav.departure[0] : fixes[nav.fix_taken].lon;
	lat = nav.fix_taken < 0 ? nav.departure[1] : fixes[nav.fix_taken].lat;
	to_go = metres(lon, lat, nav.destination[0], nav.destination[1]);
	put_int(buf, 0, KDepartureSet | KDestinationSet | KRoutePlanned);
	put_int(buf, 4, nav.departure[0]);
	put_int(buf, 8, nav.departure[1]);
	put_int(buf, 12, nav.destination[0]);
	put_int(buf, 16, nav.destination[1]);
	put_int(buf, 20, w);
	put_int(buf, 24, s);
	put_int(buf, 28, e);
	put_int(buf, 32, n);
	put_int(buf, 36, (int)lround(length));
	put_int(buf, 40, (int)lround(length * 3.6 / STRAIGHT_LINE_KMH));
	put_int(buf, 44, (int)lround(to_go));
	put_int(buf, 48, (int)lround(to_go * 3.6 / STRAIGHT_LINE_KMH));
	return result(err, ENone);
}

int TTNCF_GetRouteCoordinates(int *err, unsigned char *buf)
{
	log_call("TTNCF_GetRouteCoordinates");
	if (!nav.route)
		return result(err, ENoRoute);
	put_int(buf, 0, 2); /* a straight line: departure and destination */
	return result(err, ENone);
}

int TTNCF_ClearRoute(int *err)
{
	log_call("TTNCF_ClearRoute");
	nav.route = 0;
	return result(err, ENone);
}

int TTNCF_SetRouteSummaryVisible(int *err, int visibility)
{
	log_call("TTNCF_SetRouteSummaryVisible|%d", visibility);
	nav.route_summary_visible = visibility;
	return result(err, ENone);
}

/* Map display */

int TTNCF_ShowCoordinatesOnMap(int *err, int lon, int lat)
{
	log_call("TTNCF_ShowCoordinatesOnMap|%d|%d", lon, lat);
	return show_on_map(err, lon, lat, lon, lat);
}

int TTNCF_ShowRectangleOnMap(int *err, int w, int s, int e, int n)
{
	log_call("TTNCF_ShowRectangleOnMap|%d|%d|%d|%d", w, s, e, n);
	return show_on_map(err, w, s, e, n);
}

int TTNCF_ShowAddressOnMap(int *err, const char *city, const char *street, const char *houseNr, const char *postcode)
{
	log_call("TTNCF_ShowAddressOnMap|%s|%s|%s|%s", city, street, houseNr, postcode);
	return show_fix_on_map(err, find_fix(city, street, postcode));
}

int TTNCF_ShowPostalCodeOnMap(int *err, const char *country, const char *postcode, const char *houseNr)
{
	log_call("TTNCF_ShowPostalCodeOnMap|%s|%s|%s", country, postcode, houseNr);
	return show_fix_on_map(err, *postcode ? find_fix(NULL, NULL, postcode) : -1);
}

int TTNCF_SwitchMap(int *err, const char *fileName)
{
	log_call("TTNCF_SwitchMap|%s", fileName);
	copy_text(nav.map, sizeof nav.map, fileName);
	return result(err, ENone);
}

/* Favourites */

int TTNCF_SetFavorite(int *err, int index, const char *name, const char *description, int lon, int lat)
{
	log_call("TTNCF_SetFavorite|%d|%s|%s|%d|%d", index, name, description, lon, lat);
	if (index < 0 || index >= FAVORITES)
		return result(err, EBadIndex);
	nav.favorite[index].used = 1;
	put_text((unsigned char *)nav.favorite[index].name, 0, 64, name);
	put_text((unsigned char *)nav.favorite[index].description, 0, 128, description);
	nav.favorite[index].lon = lon;
	nav.favorite[index].lat = lat;
	return result(err, ENone);
}

int TTNCF_GetFavorite(int *err, unsigned char *buf, int index)
{
	log_call("TTNCF_GetFavorite|%d", index);
	if (index < 0 || index >= FAVORITES)
		return result(err, EBadIndex);
	if (!nav.favorite[index].used)
		return result(err, EEmptyFavorite);
	memcpy(buf, nav.favorite[index].name, 64);
	memcpy(buf + 64, nav.favorite[index].description, 128);
	put_int(buf, 192, nav.favorite[index].lon);
	put_int(buf, 196, nav.favorite[index].lat);
	return result(err, ENone);
}

int TTNCF_ClearFavorite(int *err, int index)
{
	log_call("TTNCF_ClearFavorite|%d", index);
	if (index < 0 || index >= FAVORITES)
		return result(err, EBadIndex);
	memset(&nav.favorite[index], 0, sizeof nav.favorite[index]);
	return result(err, ENone);
}

/* User POIs, one line a POI: longitude|latitude|name|id| */

int TTNCF_AddPoi(int *err, const char *file, int lon, int lat, const char *name, const char *id)
{
	FILE *f;
	log_call("TTNCF_AddPoi|%s|%d|%d|%s|%s", file, lon, lat, name, id);
	if (!(f = fopen(file, "a")))
		return result(err, ENoPoiFile);
	fprintf(f, "%d|%d|%s|%s|\n", lon, lat, name, id);
	fclose(f);
	return result(err, ENone);
}

int TTNCF_DeleteAllPoi(int *err, const char *file)
{
	FILE *f;
	log_call("TTNCF_DeleteAllPoi|%s", file);
	if (access(file, F_OK) != 0 || !(f = fopen(file, "w")))
		return result(err, ENoPoiFile);
	fclose(f);
	return result(err, ENone);
}

int TTNCF_DeleteClosestPoi(int *err, const char *file, int lon, int lat)
{
	log_call("TTNCF_DeleteClosestPoi|%s|%d|%d", file, lon, lat);
	return edit_closest_poi(err, file, lon, lat, NULL);
}

int TTNCF_MoveClosestPoi(int *err, const char *file, int lon, int lat, int newLon, int newLat)
{
	int moveto[2] = { newLon, newLat };
	log_call("TTNCF_MoveClosestPoi|%s|%d|%d|%d|%d", file, lon, lat, newLon, newLat);
	return edit_closest_poi(err, file, lon, lat, moveto);
}

int TTNCF_MakeUserPoiVisible(int *err, const char *file, int visibility)
{
	log_call("TTNCF_MakeUserPoiVisible|%s|%d", file, visibility);
	if (access(file, F_OK) != 0)
		return result(err, ENoPoiFile);
	nav.user_poi_visible = visibility;
	return result(err, ENone);
}

int TTNCF_MakePoiVisible(int *err, int poiType, int visibility)
{
	log_call("TTNCF_MakePoiVisible|%d|%d", poiType, visibility);
	if (poiType < 0 || poiType >= 64)
		return result(err, EBadIndex);
	nav.poi_visible[poiType] = visibility;
	return result(err, ENone);
}

/* Settings */

int TTNCF_ChangeSetting(int *err, int settingAndValue)
{
	log_call("TTNCF_ChangeSetting|%d", settingAndValue);
	nav.last_setting = settingAndValue;
	return result(err, ENone);
}

int TTNCF_SetNavigatorProperty(int *err, int property, int value)
{
	log_call("TTNCF_SetNavigatorProperty|%d|%d", property, value);
	if (property < 0 || property >= 5)
		return result(err, EBadIndex);
	nav.property[property] = value;
	return result(err, ENone);
}

/* GPS input and output */

int TTNCF_EnableExternalGPSInput(int *err, unsigned char *buf)
{
	log_call("TTNCF_EnableExternalGPSInput");
	nav.external_gps = 1;
	put_int(buf, 0, nav.external_gps);
	return result(err, ENone);
}

int TTNCF_DisableExternalGPSInput(int *err)
{
	log_call("TTNCF_DisableExternalGPSInput");
	nav.external_gps = 0;
	return result(err, ENone);
}

int TTNCF_EnableRawGPSOutput(int *err, const char *param)
{
	log_call("TTNCF_EnableRawGPSOutput|%s", param);
	nav.raw_gps = 1;
	copy_text(nav.raw_gps_param, sizeof nav.raw_gps_param, param);
	return result(err, ENone);
}

int TTNCF_DisableRawGPSOutput(int *err)
{
	log_call("TTNCF_DisableRawGPSOutput");
	nav.raw_gps = 0;
	return result(err, ENone);
}

/* The number of fixes in the GPS feed file (NAVIGATOR_GPS). */
int TTNCF_GetGPSFeedFile(void)
{
	log_call("TTNCF_GetGPSFeedFile");
	return load_fixes();
}
