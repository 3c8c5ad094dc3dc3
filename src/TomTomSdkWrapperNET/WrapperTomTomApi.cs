/*
 * Wraps the native functions in TomTomSdkWrapper.dll so .NET callers can pass strings, longs and
 * structs instead of raw memory. Outgoing text is copied into zero-terminated ASCII byte arrays,
 * and long coordinates and indexes are narrowed to int. Results come back through fixed-size byte
 * buffers, which the TransformByteArrayToStruct overloads decode field by field at hard-coded
 * offsets. Every call is independent: the caller passes a TError by ref, the native side fills its
 * error code, and the wrapper returns the native int result unchanged. No state is kept between
 * calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TomTomSdkWrapperNET
{
    /// <summary>
    /// Holds no fields. Each wrapper reads and writes only its arguments and a local buffer, so
    /// calls made through one instance do not affect each other on the managed side.
    /// </summary>
    public class WrapperTomTomApi
    {
        #region EnumConstants
        public enum ETestEnum
        {
            KPropertyFirst = 0,
            KPropertySecond,
            KPropertyThird
        }

        /// <summary>
        /// Passed by value to TTNCF_ChangeSetting and marshalled as its underlying int, so the
        /// members send 0 through 5 in declaration order. Inserting or reordering a member changes
        /// the number the native side receives.
        /// </summary>
        public enum ESettingAndValue
        {
            KCommandSoundOn = 0,
            KCommandSoundOff,
            KCommandNightColors,
            KCommandDayColors,
            KCommandShowMap,
            KCommandHideMap
        }

        /// <summary>
        /// Marshalled as an int ordinal, 0 through 4, and sent together with an int value by
        /// SetNavigatorProperty. The order of the members is part of the native contract.
        /// </summary>
        public enum EProperty
        {
            KPropertyColorStyle = 0,
            KPropertyNightColorStyle,
            KPropertyVoiceVolume,
            KPropertySafetySpeed,
            KPropertyMaxPoiOnMap
        }

        /// <summary>
        /// Filled by casting the first int of the position buffer. C# enum casts are unchecked, so
        /// a native value other than 0 or 1 is kept as an unnamed enum value, not rejected.
        /// </summary>
        public enum EGpsStatus			// Return codes for GetCurrentPosition
        {
            KGpsStatusGeneral = 0,		// GPS status can not be determined
            KGpsStatusReceiving			// GPS is receiving signals from satellites
        }

        /// <summary>
        /// Decoded from the int at offset 8 of both location buffers. An out-of-range native value
        /// stays as an unnamed enum value.
        /// </summary>
        public enum ELocDataType    // Identifies a type of map location (used by
        {							// TTNCF_GetLocationInfo and TTNCF_GetLocationInfoEx)
            KMapPosition = 0,		// Any position on the map
            KNode,					// Node on the map
            KCrossing,				// Crossing on the map
            KStreetPos,				// Any position on a street
            KStreet,				// Street
            KBackToRoute			// Back to route
        }

        /// <summary>
        /// Every member has an explicit number from 0 to 62, sent as an int to
        /// TTNCF_MakePoiVisible. Adding a member cannot shift the codes of the existing ones.
        /// </summary>
        public enum EPoiTypeCode
        {
            KPoiTypeGovernmentOffice = 0,
            KPoiTypeMountainPeak = 1,
            KPoiTypeOpenParking = 2,
            KPoiTypeParkingGarage = 3,
            KPoiTypePetrolStation = 4,
            KPoiTypeRailwayStation = 5,
            KPoiTypeRestArea = 6,
            KPoiTypeAirport = 7,
            KPoiTypeCarDealer = 8,
            KPoiTypeCasino = 9,
            KPoiTypeChurch = 10,
            KPoiTypeCinema = 11,
            KPoiTypeCityCenter = 12,
            KPoiTypeCompany = 13,
            KPoiTypeConcertHall = 14,
            KPoiTypeCourthouse = 15,
            KPoiTypeCulturalCenter = 16,
            KPoiTypeExhibitionCenter = 17,
            KPoiTypeFerryTerminal = 18,
            KPoiTypeFrontierCrossing = 19,
            KPoiTypeGolfCourse = 20,
            KPoiTypeHospitalPolyclinic = 21,
            KPoiTypeHotelMotel = 22,
            KPoiTypeTouristAttraction = 23,
            KPoiTypeMountainPass = 24,
            KPoiTypeMuseum = 25,
            KPoiTypeOpera = 26,
            KPoiTypePlaceofWorship = 27,
            KPoiTypePostOffice = 28,
            KPoiTypeRentCarFacility = 29,
            KPoiTypeRentCarParking = 30,
            KPoiTypeRestaurant = 31,
            KPoiTypeShop = 32,
            KPoiTypeShoppingCenter = 33,
            KPoiTypeStadium = 34,
            KPoiTypeTheatre = 35,
            KPoiTypeTouristInformationOffice = 36,
            KPoiTypeZoo = 37,

            KPoiTypeSportsCentre = 38,
            KPoiTypePoliceStation = 39,
            KPoiTypeEmbassy = 40,
            KPoiTypeCollegeUniversity = 41,
            KPoiTypeCashDispenser = 42,
            KPoiTypeBeach = 43,
            KPoiTypeIceSkatingRing = 44,
            KPoiTypeTennisCourt = 45,
            KPoiTypeWaterSport = 46,
            KPoiTypeDoctor = 47,
            KPoiTypeDentist = 48,
            KPoiTypeVeterinarian = 49,
            KPoiTypeNightlife = 50,
            KPoiTypeAmusementPark = 51,
            KPoiTypeLibrary = 52,
            KPoiTypeCarRepairFacility = 53,
            KPoiTypePharmacy = 54,
            KPoiTypeScenicPanoramicView = 55,
            KPoiTypeSwimmingPool = 56,
            KPoiTypeWinery = 57,
            KPoiTypeCampingGround = 58,
            KPoiTypeParkRecreationArea = 59,
            KPoiTypeConventionCentre = 60,
            KPoiTypeLeisureCentre = 61,
            KPoiTypeYachtBasin = 62
        }

        #endregion

        #region StructConstants
        public const int KConstantOne = 1024;
        public const int KConstantTwo = 1025;
        public const int KConstantThree = 1026;
        public const int KColorStyleBelgica = 1027;
        public const int KColorStyleBrittanica = 1028;
        public const int KColorStyleGermanica = 1029;
        public const int KColorStyleAustralia = 1030;
        public const int KColorStyleDeuteranopia = 1031;
        public const int KColorStyleGreys = 1032;
        public const int KColorStyleAmerica = 1033;
        public const int KColorStyleAstra = 1034;
        public const int KColorStyleAfrica = 1035;
        public const int KColorStyleAntarctica = 1036;
        public const int KColorStyleTraffic = 1037;

        public const int KColorStyleCustom = 1100;

        /// <summary>
        /// Single-bit flags, combined with | and tested with &amp;.
        /// </summary>
        public const int KHouseNrPrefixed = 0x0001;		// Set this if house number is in prefix form (North America)
        public const int KLeftSideDriving = 0x0002;		// Set this if driving on the left	

        /// <summary>
        /// Distinct single bits, so several can be set at once. If combined, 0x0003 tests true for
        /// both KGeocodeHouseNrIgnored and KGeocodeStreetAmbiguous, and false for KGeocodeFailure.
        /// </summary>
        public const int KGeocodeHouseNrIgnored = 0x0001; 	// House number was ignored
        public const int KGeocodeStreetAmbiguous = 0x0002;	// Street was not unique in the specified city
        public const int KGeocodeCityAmbiguous = 0x0004;	// City item was not unique
        public const int KGeocodeFailure = 0x0008;			// No match found

        /// <summary>
        /// Bit flags. For example, an iStatus of 0x000B holds KDepartureSet, KDestinationSet and
        /// KRoutePlanned, so (iStatus &amp; KRoutePlanned) != 0 is true and (iStatus &amp;
        /// KCalculatingRoute) != 0 is false.
        /// </summary>
        public const int KDepartureSet = 0x0001;				// These values are returned in iStatus
        public const int KDestinationSet = 0x0002;			// from the GetRouteInfo function
        public const int KCalculatingRoute = 0x0004;
        public const int KRoutePlanned = 0x0008;
        public const int KLeftToDestinationAvailable = 0x0010;
        #endregion

        #region InternalStructure
        /// <summary>
        /// Passed by ref, as this struct itself, to every extern except
        /// TTNCF_TomTomApplicationToForeground and TTNCF_GetGPSFeedFile. With sequential layout and
        /// one int field, the native side writes an int that shows up in iError after the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TError
        {
            public int iError;
        }

        /// <summary>
        /// Not marshalled itself. GetApplicationVersion and GetSDKVersion fill it from a buffer:
        /// iVersion from bytes 0–15, and iBuildNumber from the int at 16, 20 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TVersion
        {
            public string iVersion;
            public int iBuildNumber;
        }

        /// <summary>
        /// Decoded from a 264-byte block: a 128-byte name, a 128-byte path, then iFlags at 256 and
        /// iBuildNumber at 260.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TDataSetInfo
        {
            public string iDataSetName;
            public string iDataSetPath;
            public int iFlags;
            public int iBuildNumber;
        }

        /// <summary>
        /// Decoded from 36 bytes: a 32-byte text window, then the int at 32. iDeviceIdLength is the
        /// native value, not the length of the decoded string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TDeviceId
        {
            public string iDeviceId;
            public int iDeviceIdLength;
        }

        /// <summary>
        /// Decoded from 148 bytes: longitude, latitude and type as ints at 0, 4 and 8, a 128-byte
        /// street name at 12, then house numbers at 140 and 144. The long fields hold values
        /// widened from 4-byte ints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TLocationInfo
        {
            public long iLongitude;
            public long iLatitude;
            public ELocDataType iLocType;
            public string iStreetName;
            public int iHouseNr1;
            public int iHouseNr2;
        }

        /// <summary>
        /// Same first 148 bytes as TLocationInfo, plus a 128-byte city name at 148, 276 bytes in
        /// all. Both decoders must change together if the shared part moves.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TLocationInfoEx
        {
            public long iLongitude;
            public long iLatitude;
            public ELocDataType iLocType;
            public string iStreetName;
            public int iHouseNr1;
            public int iHouseNr2;
            public string iCityName;
        }

        /// <summary>
        /// Used only nested in TRouteInfo. Its long fields are filled from 4-byte ints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TLocation
        {
            public long iLongitude;
            public long iLatitude;
        };

        /// <summary>
        /// Decoded from 13 consecutive 4-byte ints, 52 bytes. The field order here has no effect;
        /// the offsets in the matching decoder define the mapping.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TRouteInfo
        {
            public int iStatus;
            public TLocation iDeparture;
            public TLocation iDestination;
            public long iEnclosingLongitudeW;
            public long iEnclosingLatitudeS;
            public long iEnclosingLongitudeE;
            public long iEnclosingLatitudeN;
            public long iLength;
            public long iDuration;
            public long iDistanceToDestination;
            public long iTimeToDestination;
        };

        /// <summary>
        /// Decoded from five consecutive ints, 20 bytes: status, longitude, latitude, speed and
        /// direction.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TCurrentPositionInfo
        {
            public EGpsStatus iStatus;
            public long iLongitude;
            public long iLatitude;
            public long iSpeedKMh;
            public long iDirection;
        };

        /// <summary>
        /// Decoded from 268 bytes: three ints at 0, 4 and 8, a 128-byte city name at 12, and a
        /// 128-byte street name at 140.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TGeocodeResult
        {
            public long iLongitude;
            public long iLatitude;
            public int iReturnStatus;
            public string iCityName;
            public string iStreetName;
        };

        /// <summary>
        /// Decoded from 200 bytes: a 64-byte name, a 128-byte description at 64, then longitude and
        /// latitude at 192 and 196.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TFavoriteInfo
        {
            public string iName;
            public string iDescription;
            public long iLongitude;
            public long iLatitude;
        };
        #endregion

        #region DLLFunction
        /// <summary>
        /// Each byte[] parameter is marshalled as a pointer to the array's first element. Byte
        /// arrays are blittable, so the array is pinned for the call and anything the native code
        /// writes into it is visible afterwards. The wrappers below allocate 500 bytes for each
        /// output buffer; the largest decoded layout uses 276.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetApplicationVersion(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tVersion);

        /// <summary>
        /// The message reaches native code as a raw pointer with no length, so the bytes must end
        /// in a zero byte; FlashMessage adds it.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_FlashMessage(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aMessage, int aMilliSeconds);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetDataSetInfo(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tDataSetInfo);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetUniqueDeviceId(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tDeviceId);

        /// <summary>
        /// Coordinates cross as 32-bit ints. The wrappers taking longs narrow them before this
        /// call.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_NavigateToCoordinates(ref TError tError, int aLongitude, int aLatitude, [MarshalAs(UnmanagedType.LPArray)] byte[] aName);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_NavigateToFavorite(ref TError tError, int aFavorite);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_NavigateToAddress(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aCity, [MarshalAs(UnmanagedType.LPArray)] byte[] aStreet, [MarshalAs(UnmanagedType.LPArray)] byte[] aHouseNr, [MarshalAs(UnmanagedType.LPArray)] byte[] aPostcode);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_NavigateToPostalCode(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aCountry, [MarshalAs(UnmanagedType.LPArray)] byte[] aPostcode, [MarshalAs(UnmanagedType.LPArray)] byte[] aHouseNr);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_ShowAddressOnMap(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aCity, [MarshalAs(UnmanagedType.LPArray)] byte[] aStreet, [MarshalAs(UnmanagedType.LPArray)] byte[] aHouseNr, [MarshalAs(UnmanagedType.LPArray)] byte[] aPostcode);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_ShowPostalCodeOnMap(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aCountry, [MarshalAs(UnmanagedType.LPArray)] byte[] aPostcode, [MarshalAs(UnmanagedType.LPArray)] byte[] aHouseNr);

        /// <summary>
        /// Two plain int coordinates, no buffer, so nothing is decoded afterwards.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_ShowCoordinatesOnMap(ref TError tError, int aLongitude, int aLatitude);

        /// <summary>
        /// The four ints go in the order west, south, east, north. The wrapper passes them in the
        /// same order.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_ShowRectangleOnMap(ref TError tError, int aLongitudeW, int aLatitudeS, int aLongitudeE, int aLatitudeN);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetLocationInfo(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tLocationInfo, int aLongitude, int aLatitude);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetLocationInfoEx(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tLocationInfoEx, int aLongitude, int aLatitude);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetRouteInfo(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tRouteInfo);

        /// <summary>
        /// The enum crosses as its int value.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_ChangeSetting(ref TError tError, ESettingAndValue aSettingAndValue);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_SwitchMap(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aFileName);

        /// <summary>
        /// The property crosses as its enum ordinal, and aValue as a plain int.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_SetNavigatorProperty(ref TError tError, EProperty aProperty, int aValue);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetCurrentPosition(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tCurrentPositionInfo);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_Geocode(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tGeocodeResult, [MarshalAs(UnmanagedType.LPArray)] byte[] aCity, [MarshalAs(UnmanagedType.LPArray)] byte[] aStreet, [MarshalAs(UnmanagedType.LPArray)] byte[] aHouseNr);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GeocodeExtended(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tGeocodeResult, [MarshalAs(UnmanagedType.LPArray)] byte[] aCity, [MarshalAs(UnmanagedType.LPArray)] byte[] aStreet, [MarshalAs(UnmanagedType.LPArray)] byte[] aHouseNr, [MarshalAs(UnmanagedType.LPArray)] byte[] aPostcode);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GeocodeByPostalCode(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tGeocodeResult, [MarshalAs(UnmanagedType.LPArray)] byte[] aCountry, [MarshalAs(UnmanagedType.LPArray)] byte[] aPostcode, [MarshalAs(UnmanagedType.LPArray)] byte[] aHouseNr);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_ClearFavorite(ref TError tError, int aIndex);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_SetFavorite(ref TError tError, int aIndex, [MarshalAs(UnmanagedType.LPArray)] byte[] aName, [MarshalAs(UnmanagedType.LPArray)] byte[] aDescription, int aLongitude, int aLatitude);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetFavorite(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tFavoriteInfo, int aIndex);

        /// <summary>
        /// The POI type crosses as its explicit int code, and the visibility as an int.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_MakePoiVisible(ref TError tError, EPoiTypeCode aPoiID, int aVisibility);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_AddPoi(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aFilename, int aLongitude, int aLatitude, [MarshalAs(UnmanagedType.LPArray)] byte[] aName, [MarshalAs(UnmanagedType.LPArray)] byte[] anId);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_DeleteClosestPoi(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aFilename, int aLongitude, int aLatitude);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_DeleteAllPoi(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aFilename);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_MakeUserPoiVisible(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aFilename, int aVisibility);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_MoveClosestPoi(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aFilename, int aLongitude, int aLatitude, int aNewLongitude, int aNewLatitude);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_BringNavigatorToForeground(ref TError tError);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_SwitchToNavigatorView(ref TError tError);

        /// <summary>
        /// Output buffer, of which only the first int is decoded afterwards.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_EnableExternalGPSInput(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tExternalGPSResult);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_DisableExternalGPSInput(ref TError tError);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_SetRouteSummaryVisible(ref TError tError, int aVisibility);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_ClearRoute(ref TError tError);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_EnableRawGPSOutput(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aStrParam);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_DisableRawGPSOutput(ref TError tError);

        /// <summary>
        /// Output buffer, of which only the leading int count is decoded.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetRouteCoordinates(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] aRouteCoordinates);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetSDKVersion(ref TError tError, [MarshalAs(UnmanagedType.LPArray)] byte[] tVersion);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_StartApplication(ref TError tError);

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_IsApplicationRunning(ref TError tError);

        /// <summary>
        /// Takes no TError, so the int return value is the only result of this call.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_TomTomApplicationToForeground();

        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_StopApplication(ref TError tError);

        /// <summary>
        /// Also takes no TError. Only the int result comes back.
        /// </summary>
        [DllImport("TomTomSdkWrapper.dll")]
        public static extern int TTNCF_GetGPSFeedFile();
        #endregion
        #region TransformFunction

        /// <summary>
        /// Reads a zero-terminated ASCII string from a fixed window of iLength bytes starting at
        /// iOffset. The loop stops at the first zero byte, or at the end of the window if none is
        /// found, so a full window with no terminator is decoded whole. Example: a 16-byte window
        /// holding '5','.','1',0,… stops with i = 3 and returns "5.1". An all-zero window returns
        /// an empty string. The caller must make sure iOffset + iLength does not exceed the buffer,
        /// or indexing throws.
        /// </summary>
        private string GetStringFromByteArray(ref byte[] buffer, int iOffset, int iLength)
        {
            int i;
            for (i = iOffset; i < (iOffset + iLength); i++)
            {
                if (buffer[i] == 0x00)
                    break;
            }
            // Bytes above 0x7F are decoded by ASCIIEncoding as '?', so non-ASCII native text does
            // not survive.
            return Encoding.ASCII.GetString(buffer, iOffset, i - iOffset);
        }

        /// <summary>
        /// BitConverter reads in the machine's byte order. The offsets must match the native layout
        /// exactly, or every later field is misread.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TVersion tVersion)
        {
            tVersion.iVersion = GetStringFromByteArray(ref buffer, 0, 16);
            tVersion.iBuildNumber = BitConverter.ToInt32(buffer, 16);

        }

        /// <summary>
        /// Layout: name 0–127, path 128–255, flags at 256, build at 260.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TDataSetInfo tDataSetInfo)
        {
            tDataSetInfo.iDataSetName = GetStringFromByteArray(ref buffer, 0, 128);
            tDataSetInfo.iDataSetPath = GetStringFromByteArray(ref buffer, 128, 128);
            tDataSetInfo.iFlags = BitConverter.ToInt32(buffer, 256);
            tDataSetInfo.iBuildNumber = BitConverter.ToInt32(buffer, 260);

        }

        /// <summary>
        /// Each ToInt32 reads 4 bytes and the result widens into the long field. The street window
        /// 12–139 ends right before iHouseNr1 at 140.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TLocationInfo tLocationInfo)
        {
            tLocationInfo.iLongitude = BitConverter.ToInt32(buffer, 0);
            tLocationInfo.iLatitude = BitConverter.ToInt32(buffer, 4);
            tLocationInfo.iLocType = (ELocDataType)BitConverter.ToInt32(buffer, 8);
            tLocationInfo.iStreetName = GetStringFromByteArray(ref buffer, 12, 128);
            tLocationInfo.iHouseNr1 = BitConverter.ToInt32(buffer, 140);
            tLocationInfo.iHouseNr2 = BitConverter.ToInt32(buffer, 144);
        }

        /// <summary>
        /// The city window starts at 148, right after iHouseNr2 at 144–147.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TLocationInfoEx tLocationInfoEx)
        {
            tLocationInfoEx.iLongitude = BitConverter.ToInt32(buffer, 0);
            tLocationInfoEx.iLatitude = BitConverter.ToInt32(buffer, 4);
            tLocationInfoEx.iLocType = (ELocDataType)BitConverter.ToInt32(buffer, 8);
            tLocationInfoEx.iStreetName = GetStringFromByteArray(ref buffer, 12, 128);
            tLocationInfoEx.iHouseNr1 = BitConverter.ToInt32(buffer, 140);
            tLocationInfoEx.iHouseNr2 = BitConverter.ToInt32(buffer, 144);
            tLocationInfoEx.iCityName = GetStringFromByteArray(ref buffer, 148, 128);
        }

        /// <summary>
        /// Reads longitude and latitude from the first 8 bytes.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TLocation tLocation)
        {
            tLocation.iLongitude = BitConverter.ToInt32(buffer, 0);
            tLocation.iLatitude = BitConverter.ToInt32(buffer, 4);
        }


        /// <summary>
        /// Offsets step by 4 through 13 ints: status, departure pair, destination pair, the
        /// west/south/east/north bounds, then length, duration, distance left and time left.
        /// Swapping two lines would silently exchange values.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TRouteInfo tRouteInfo)
        {
            tRouteInfo.iStatus = BitConverter.ToInt32(buffer, 0);
            tRouteInfo.iDeparture.iLongitude = BitConverter.ToInt32(buffer, 4);
            tRouteInfo.iDeparture.iLatitude = BitConverter.ToInt32(buffer, 8);
            tRouteInfo.iDestination.iLongitude = BitConverter.ToInt32(buffer, 12);
            tRouteInfo.iDestination.iLatitude = BitConverter.ToInt32(buffer, 16);
            tRouteInfo.iEnclosingLongitudeW = BitConverter.ToInt32(buffer, 20);
            tRouteInfo.iEnclosingLatitudeS = BitConverter.ToInt32(buffer, 24);
            tRouteInfo.iEnclosingLongitudeE = BitConverter.ToInt32(buffer, 28);
            tRouteInfo.iEnclosingLatitudeN = BitConverter.ToInt32(buffer, 32);
            tRouteInfo.iLength = BitConverter.ToInt32(buffer, 36);
            tRouteInfo.iDuration = BitConverter.ToInt32(buffer, 40);
            tRouteInfo.iDistanceToDestination = BitConverter.ToInt32(buffer, 44);
            tRouteInfo.iTimeToDestination = BitConverter.ToInt32(buffer, 48);
        }

        /// <summary>
        /// The status int at 0 is cast to EGpsStatus. The other four ints follow at 4, 8, 12 and
        /// 16.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TCurrentPositionInfo tCurrentPositionInfo)
        {
            tCurrentPositionInfo.iStatus = (EGpsStatus)BitConverter.ToInt32(buffer, 0);
            tCurrentPositionInfo.iLongitude = BitConverter.ToInt32(buffer, 4);
            tCurrentPositionInfo.iLatitude = BitConverter.ToInt32(buffer, 8);
            tCurrentPositionInfo.iSpeedKMh = BitConverter.ToInt32(buffer, 12);
            tCurrentPositionInfo.iDirection = BitConverter.ToInt32(buffer, 16);
        }

        /// <summary>
        /// The status at 8 is the only int between the coordinates and the two 128-byte text
        /// windows.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TGeocodeResult tGeocodeResult)
        {
            tGeocodeResult.iLongitude = BitConverter.ToInt32(buffer, 0);
            tGeocodeResult.iLatitude = BitConverter.ToInt32(buffer, 4);
            tGeocodeResult.iReturnStatus = BitConverter.ToInt32(buffer, 8);
            tGeocodeResult.iCityName = GetStringFromByteArray(ref buffer, 12, 128);
            tGeocodeResult.iStreetName = GetStringFromByteArray(ref buffer, 140, 128);
        }

        /// <summary>
        /// The name window is 64 bytes, not 128, so the description starts at 64 and the
        /// coordinates at 192.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TFavoriteInfo tFavoriteInfo)
        {
            tFavoriteInfo.iName = GetStringFromByteArray(ref buffer, 0, 64);
            tFavoriteInfo.iDescription = GetStringFromByteArray(ref buffer, 64, 128);
            tFavoriteInfo.iLongitude = BitConverter.ToInt32(buffer, 192);
            tFavoriteInfo.iLatitude = BitConverter.ToInt32(buffer, 196);
        }

        /// <summary>
        /// The text window covers 0–31, and the int at 32 is read separately.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TDeviceId tDeviceId)
        {
            tDeviceId.iDeviceId = GetStringFromByteArray(ref buffer, 0, 32);
            tDeviceId.iDeviceIdLength = BitConverter.ToInt32(buffer, 32);
        }


        /// <summary>
        /// Has no StructLayout attribute and never crosses the native boundary. It is filled only
        /// by the decoder below.
        /// </summary>
        public struct TExternalGPSResult
        {
            public long iResult;
        };

        /// <summary>
        /// Only the first 4 bytes of the buffer are used.
        /// </summary>
        private void TransformByteArrayToStruct(byte[] buffer, ref TExternalGPSResult tExternalGPSResult)
        {
            tExternalGPSResult.iResult = BitConverter.ToInt32(buffer, 0);
        }

        /// <summary>
        /// Holds just the leading count from the route-coordinates buffer. Nothing after the first
        /// int is decoded.
        /// </summary>
        public struct TRouteCoordinates
        {
            public int iNrCoordinates;
        };

        private void TransformByteArrayToStruct(byte[] buffer, ref TRouteCoordinates tRouteCoordinates)
        {
            tRouteCoordinates.iNrCoordinates = BitConverter.ToInt32(buffer, 0);
        }
        #endregion


        #region WrapperFunction
        /// <summary>
        /// Pattern shared by every getter: allocate a 500-byte zeroed buffer, let the native call
        /// fill it, then decode it into the caller's struct. The native return value goes back to
        /// the caller as is.
        /// </summary>
        public int GetApplicationVersion(ref TError tError, ref TVersion tVersion)
        {
            int iResult;
            Byte[] buffer = new Byte[500];
            iResult = TTNCF_GetApplicationVersion(ref tError, buffer);
            // Decoding runs whatever iResult is. If the native side wrote nothing, the zeroed
            // buffer decodes to empty strings and zeros, and tVersion is still overwritten.
            TransformByteArrayToStruct(buffer, ref tVersion);
            return (iResult);
        }

        /// <summary>
        /// Pattern shared by every string input: allocate Length + 1 bytes, so the final byte stays
        /// 0 from allocation and serves as the terminator. Then ASCII-encode the characters in
        /// front of it. Example: "Hi" becomes {0x48, 0x69, 0x00}. Non-ASCII characters become '?',
        /// a null string throws NullReferenceException before any native call, and an embedded '\0'
        /// ends the text early on the native side.
        /// </summary>
        public int FlashMessage(ref TError tError, string aMessage, int aMilliSeconds)
        {
            int iResult;
            Byte[] aMessageBytes = new Byte[aMessage.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aMessage, 0, aMessage.Length, aMessageBytes, 0);
            // aMilliSeconds is forwarded unchanged.
            iResult = TTNCF_FlashMessage(ref tError, aMessageBytes, aMilliSeconds);
            return (iResult);
        }

        public int GetDataSetInfo(ref TError tError, ref TDataSetInfo tDataSetInfo)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetDataSetInfo(ref tError, buffer);
            TransformByteArrayToStruct(buffer, ref tDataSetInfo);

            return (iResult);
        }

        /// <summary>
        /// Fills tDeviceId from the 36-byte layout described on TDeviceId.
        /// </summary>
        public int GetUniqueDeviceId(ref TError tError, ref TDeviceId tDeviceId)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetUniqueDeviceId(ref tError, buffer);
            TransformByteArrayToStruct(buffer, ref tDeviceId);

            return (iResult);
        }

        /// <summary>
        /// The long coordinates are narrowed with an unchecked cast, so values outside the int
        /// range wrap. For example, 2147483648 arrives as -2147483648. Callers must stay within int
        /// range.
        /// </summary>
        public int NavigateToCoordinates(ref TError tError, long aLongitude, long aLatitude, string aName)
        {
            int iResult;
            Byte[] aNameBytes = new Byte[aName.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aName, 0, aName.Length, aNameBytes, 0);
            iResult = TTNCF_NavigateToCoordinates(ref tError, (int)aLongitude, (int)aLatitude, aNameBytes);
            return (iResult);
        }

        /// <summary>
        /// The favorite index is forwarded as is; no range is checked here.
        /// </summary>
        public int NavigateToFavorite(ref TError tError, int aFavorite)
        {
            int iResult = 0;

            iResult = TTNCF_NavigateToFavorite(ref tError, aFavorite);

            return (iResult);
        }

        /// <summary>
        /// Each of the four strings gets its own zero-terminated buffer, and all four must be
        /// non-null. An empty string becomes a single 0 byte, which the native side sees as empty
        /// text.
        /// </summary>
        public int NavigateToAddress(ref TError tError, String aCity, String aStreet, String aHouseNr, string aPostcode)
        {
            int iResult;
            Byte[] aCityBytes = new Byte[aCity.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aCity, 0, aCity.Length, aCityBytes, 0);
            Byte[] aStreetBytes = new Byte[aStreet.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aStreet, 0, aStreet.Length, aStreetBytes, 0);
            Byte[] aHouseNrBytes = new Byte[aHouseNr.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aHouseNr, 0, aHouseNr.Length, aHouseNrBytes, 0);
            Byte[] aPostcodeBytes = new Byte[aPostcode.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aPostcode, 0, aPostcode.Length, aPostcodeBytes, 0);
            iResult = TTNCF_NavigateToAddress(ref tError, aCityBytes, aStreetBytes, aHouseNrBytes, aPostcodeBytes);
            return (iResult);
        }

        /// <summary>
        /// Same conversion for country, postcode and house number, passed in that order. The order
        /// differs from the address variant.
        /// </summary>
        public int NavigateToPostalCode(ref TError tError, String aCountry, String aPostcode, String aHouseNr)
        {
            int iResult;
            Byte[] aCountryBytes = new Byte[aCountry.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aCountry, 0, aCountry.Length, aCountryBytes, 0);
            Byte[] aPostcodeBytes = new Byte[aPostcode.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aPostcode, 0, aPostcode.Length, aPostcodeBytes, 0);
            Byte[] aHouseNrBytes = new Byte[aHouseNr.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aHouseNr, 0, aHouseNr.Length, aHouseNrBytes, 0);
            iResult = TTNCF_NavigateToPostalCode(ref tError, aCountryBytes, aPostcodeBytes, aHouseNrBytes);
            return (iResult);
        }

        /// <summary>
        /// Same four-string conversion as NavigateToAddress, sent to the show-on-map entry point.
        /// </summary>
        public int ShowAddressOnMap(ref TError tError, string aCity, string aStreet, string aHouseNr,string aPostcode)
        {
            int iResult;
            Byte[] aCityBytes = new Byte[aCity.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aCity, 0, aCity.Length, aCityBytes, 0);
            Byte[] aStreetBytes = new Byte[aStreet.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aStreet, 0, aStreet.Length, aStreetBytes, 0);
            Byte[] aHouseNrBytes = new Byte[aHouseNr.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aHouseNr, 0, aHouseNr.Length, aHouseNrBytes, 0);
            Byte[] aPostcodeBytes = new Byte[aPostcode.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aPostcode, 0, aPostcode.Length, aPostcodeBytes, 0);
            iResult = TTNCF_ShowAddressOnMap(ref tError, aCityBytes, aStreetBytes,aHouseNrBytes, aPostcodeBytes);
            return (iResult);
        }

        /// <summary>
        /// Same three-string conversion as NavigateToPostalCode, and the same argument order.
        /// </summary>
        public int ShowPostalCodeOnMap(ref TError tError, String aCountry, String aPostcode, String aHouseNr)
        {
            int iResult;
            Byte[] aCountryBytes = new Byte[aCountry.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aCountry, 0, aCountry.Length, aCountryBytes, 0);
            Byte[] aPostcodeBytes = new Byte[aPostcode.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aPostcode, 0, aPostcode.Length, aPostcodeBytes, 0);
            Byte[] aHouseNrBytes = new Byte[aHouseNr.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aHouseNr, 0, aHouseNr.Length, aHouseNrBytes, 0);
            iResult = TTNCF_ShowPostalCodeOnMap(ref tError, aCountryBytes, aPostcodeBytes, aHouseNrBytes);
            return (iResult);
        }

        /// <summary>
        /// Both coordinates are narrowed to int with an unchecked cast before the call.
        /// </summary>
        public int ShowCoordinatesOnMap(ref TError tError, long aLongitude, long aLatitude)
        {
            int iResult = 0;

            iResult = TTNCF_ShowCoordinatesOnMap(ref tError, (int)aLongitude, (int)aLatitude);

            return (iResult);
        }

        /// <summary>
        /// Each bound is narrowed to int separately. The argument order west, south, east, north
        /// must be kept.
        /// </summary>
        public int ShowRectangleOnMap(ref TError tError, long aLongitudeW, long aLatitudeS, long aLongitudeE, long aLatitudeN)
        {
            int iResult = 0;

            iResult = TTNCF_ShowRectangleOnMap(ref tError, (int)aLongitudeW, (int)aLatitudeS, (int)aLongitudeE, (int)aLatitudeN);

            return (iResult);
        }

        /// <summary>
        /// The lookup coordinates go in as narrowed ints, and the answer comes back in the 500-byte
        /// buffer, decoded with the 148-byte location layout.
        /// </summary>
        public int GetLocationInfo(ref TError tError, ref TLocationInfo tLocationInfo, long aLongitude, long aLatitude)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetLocationInfo(ref tError, buffer, (int)aLongitude, (int)aLatitude);
            TransformByteArrayToStruct(buffer, ref tLocationInfo);

            return (iResult);
        }

        /// <summary>
        /// Like GetLocationInfo, but decoded with the 276-byte layout that adds the city name.
        /// </summary>
        public int GetLocationInfoEx(ref TError tError, ref TLocationInfoEx tLocationInfoEx, long aLongitude, long aLatitude)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetLocationInfoEx(ref tError, buffer, (int)aLongitude, (int)aLatitude);
            TransformByteArrayToStruct(buffer, ref tLocationInfoEx);

            return (iResult);
        }

        /// <summary>
        /// The route buffer is decoded whatever the result. When no route exists, the bits in
        /// tRouteInfo.iStatus, and not the other fields, show what is set.
        /// </summary>
        public int GetRouteInfo(ref TError tError, ref TRouteInfo tRouteInfo)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetRouteInfo(ref tError, buffer);
            TransformByteArrayToStruct(buffer, ref tRouteInfo);

            return (iResult);
        }

        /// <summary>
        /// The enum is forwarded as is; no wrapping is needed because it already crosses as an int.
        /// </summary>
        public int ChangeSetting(ref TError tError, ESettingAndValue aSettingAndValue)
        {
            int iResult = TTNCF_ChangeSetting(ref tError, aSettingAndValue);
            return (iResult);
        }

        /// <summary>
        /// The file name is ASCII-encoded, so a path with non-ASCII characters arrives with '?' in
        /// their place.
        /// </summary>
        public int SwitchMap(ref TError tError, string aFileName)
        {
            int iResult;
            Byte[] aFileNameBytes = new Byte[aFileName.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aFileName, 0, aFileName.Length, aFileNameBytes, 0);
            iResult = TTNCF_SwitchMap(ref tError, aFileNameBytes);
            return (iResult);
        }

        /// <summary>
        /// aValue is narrowed to int with an unchecked cast, so it must fit in 32 bits.
        /// </summary>
        public int SetNavigatorProperty(ref TError tError, EProperty aProperty, long aValue)
        {
            int iResult = 0;

            iResult = TTNCF_SetNavigatorProperty(ref tError, aProperty, (int)aValue);

            return (iResult);
        }

        /// <summary>
        /// The speed and direction decoded here are whole-number ints widened to long.
        /// </summary>
        public int GetCurrentPosition(ref TError tError, ref TCurrentPositionInfo tCurrentPositionInfo)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetCurrentPosition(ref tError, buffer);
            TransformByteArrayToStruct(buffer, ref tCurrentPositionInfo);

            return (iResult);
        }

        /// <summary>
        /// Inputs are converted first, then the result buffer is allocated and filled. The result
        /// struct is decoded even if the native call fails, so check iResult or iReturnStatus
        /// before using the coordinates.
        /// </summary>
        public int Geocode(ref TError tError, ref TGeocodeResult tGeocodeResult, string aCity, string aStreet, string aHouseNr)
        {
            int iResult;
            Byte[] aCityBytes = new Byte[aCity.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aCity, 0, aCity.Length, aCityBytes, 0);
            Byte[] aStreetBytes = new Byte[aStreet.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aStreet, 0, aStreet.Length, aStreetBytes, 0);
            Byte[] aHouseNrBytes = new Byte[aHouseNr.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aHouseNr, 0, aHouseNr.Length, aHouseNrBytes, 0);

            Byte[] buffer = new Byte[500];

            iResult = TTNCF_Geocode(ref tError, buffer, aCityBytes, aStreetBytes, aHouseNrBytes);
            TransformByteArrayToStruct(buffer, ref tGeocodeResult);

            return (iResult);
        }

        /// <summary>
        /// Identical to Geocode except for the extra postcode string, passed last.
        /// </summary>
        public int GeocodeExtended(ref TError tError, ref TGeocodeResult tGeocodeResult, string aCity, string aStreet, string aHouseNr, string aPostcode)
        {
            int iResult;
            Byte[] aCityBytes = new Byte[aCity.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aCity, 0, aCity.Length, aCityBytes, 0);
            Byte[] aStreetBytes = new Byte[aStreet.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aStreet, 0, aStreet.Length, aStreetBytes, 0);
            Byte[] aHouseNrBytes = new Byte[aHouseNr.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aHouseNr, 0, aHouseNr.Length, aHouseNrBytes, 0);
            Byte[] aPostcodeBytes = new Byte[aPostcode.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aPostcode, 0, aPostcode.Length, aPostcodeBytes, 0);
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GeocodeExtended(ref tError, buffer, aCityBytes, aStreetBytes, aHouseNrBytes, aPostcodeBytes);
            TransformByteArrayToStruct(buffer, ref tGeocodeResult);

            return (iResult);
        }


        /// <summary>
        /// Same result handling as Geocode, with inputs in country, postcode, house number order.
        /// </summary>
        public int GeocodeByPostalCode(ref TError tError, ref TGeocodeResult tGeocodeResult, string aCountry, string aPostcode, string aHouseNr)
        {
            int iResult;
            Byte[] aCountryBytes = new Byte[aCountry.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aCountry, 0, aCountry.Length, aCountryBytes, 0);
            Byte[] aPostcodeBytes = new Byte[aPostcode.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aPostcode, 0, aPostcode.Length, aPostcodeBytes, 0);
            Byte[] aHouseNrBytes = new Byte[aHouseNr.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aHouseNr, 0, aHouseNr.Length, aHouseNrBytes, 0);

            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GeocodeByPostalCode(ref tError, buffer, aCountryBytes, aPostcodeBytes, aHouseNrBytes);
            TransformByteArrayToStruct(buffer, ref tGeocodeResult);

            return (iResult);
        }

        /// <summary>
        /// The index is narrowed from long to int before it is forwarded.
        /// </summary>
        public int ClearFavorite(ref TError tError, long aIndex)
        {
            int iResult = 0;

            iResult = TTNCF_ClearFavorite(ref tError, (int)aIndex);

            return (iResult);
        }

        /// <summary>
        /// Name and description each get their own terminated buffer. The index and coordinates are
        /// narrowed to int.
        /// </summary>
        public int SetFavorite(ref TError tError, long aIndex, string aName, string aDescription, long aLongitude, long aLatitude)
        {
            int iResult;
            Byte[] aNameBytes = new Byte[aName.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aName, 0, aName.Length, aNameBytes, 0);
            Byte[] aDescriptionBytes = new Byte[aDescription.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aDescription, 0, aDescription.Length, aDescriptionBytes, 0);
            iResult = TTNCF_SetFavorite(ref tError, (int)aIndex, aNameBytes, aDescriptionBytes, (int)aLongitude, (int)aLatitude);
            return (iResult);
        }

        /// <summary>
        /// Decodes with the 200-byte favorite layout. The name is read from a 64-byte window, so a
        /// longer native name is cut at 64 bytes.
        /// </summary>
        public int GetFavorite(ref TError tError, ref TFavoriteInfo tFavoriteInfo, long aIndex)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetFavorite(ref tError, buffer, (int)aIndex);
            TransformByteArrayToStruct(buffer, ref tFavoriteInfo);

            return (iResult);
        }

        /// <summary>
        /// The visibility is narrowed to int and forwarded; what counts as visible is decided
        /// natively.
        /// </summary>
        public int MakePoiVisible(ref TError tError, EPoiTypeCode aPoiID, long aVisibility)
        {
            int iResult = TTNCF_MakePoiVisible(ref tError, aPoiID, (int)aVisibility);
            return (iResult);
        }

        /// <summary>
        /// Three strings are converted (file name, name and id), and the coordinates are narrowed
        /// in between, matching the extern's parameter order.
        /// </summary>
        public int AddPoi(ref TError tError, string aFilename, long aLongitude, long aLatitude, string aName, string anId)
        {
            int iResult;
            Byte[] aFilenameBytes = new Byte[aFilename.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aFilename, 0, aFilename.Length, aFilenameBytes, 0);
            Byte[] aNameBytes = new Byte[aName.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aName, 0, aName.Length, aNameBytes, 0);
            Byte[] anIdBytes = new Byte[anId.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(anId, 0, anId.Length, anIdBytes, 0);
            iResult = TTNCF_AddPoi(ref tError, aFilenameBytes, (int)aLongitude, (int)aLatitude, aNameBytes, anIdBytes);
            return (iResult);
        }

        /// <summary>
        /// The point to match is sent as narrowed ints together with the terminated file name.
        /// </summary>
        public int DeleteClosestPoi(ref TError tError, string aFilename, long aLongitude, long aLatitude)
        {
            int iResult;
            Byte[] aFilenameBytes = new Byte[aFilename.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aFilename, 0, aFilename.Length, aFilenameBytes, 0);
            iResult = TTNCF_DeleteClosestPoi(ref tError, aFilenameBytes, (int)aLongitude, (int)aLatitude);
            return (iResult);
        }

        /// <summary>
        /// Only the file name is converted and sent.
        /// </summary>
        public int DeleteAllPoi(ref TError tError, string aFilename)
        {
            int iResult;
            Byte[] aFilenameBytes = new Byte[aFilename.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aFilename, 0, aFilename.Length, aFilenameBytes, 0);
            iResult = TTNCF_DeleteAllPoi(ref tError, aFilenameBytes);
            return (iResult);
        }

        /// <summary>
        /// The file name is terminated and the visibility is narrowed to int.
        /// </summary>
        public int MakeUserPoiVisible(ref TError tError, string aFilename, long aVisibility)
        {
            int iResult;
            Byte[] aFilenameBytes = new Byte[aFilename.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aFilename, 0, aFilename.Length, aFilenameBytes, 0);
            iResult = TTNCF_MakeUserPoiVisible(ref tError, aFilenameBytes, (int)aVisibility);
            return (iResult);
        }

        /// <summary>
        /// Old and new positions are each narrowed to int. The first pair selects the point and the
        /// second is passed as the new location, in that order.
        /// </summary>
        public int MoveClosestPoi(ref TError tError, string aFilename, long aLongitude, long aLatitude, long aNewLongitude, long aNewLatitude)
        {
            int iResult;
            Byte[] aFilenameBytes = new Byte[aFilename.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aFilename, 0, aFilename.Length, aFilenameBytes, 0);
            iResult = TTNCF_MoveClosestPoi(ref tError, aFilenameBytes, (int)aLongitude, (int)aLatitude, (int)aNewLongitude, (int)aNewLatitude);
            return (iResult);
        }

        /// <summary>
        /// A thin pass-through; tError is filled natively.
        /// </summary>
        public int BringNavigatorToForeground(ref TError tError)
        {
            int iResult = TTNCF_BringNavigatorToForeground(ref tError);
            return (iResult);
        }

        public int SwitchToNavigatorView(ref TError tError)
        {
            int iResult = 0;

            iResult = TTNCF_SwitchToNavigatorView(ref tError);

            return (iResult);
        }

        /// <summary>
        /// Decodes only the first int of the buffer into tExternalGPSResult.iResult, widened to
        /// long.
        /// </summary>
        public int EnableExternalGPSInput(ref TError tError, ref TExternalGPSResult tExternalGPSResult)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_EnableExternalGPSInput(ref tError, buffer);
            TransformByteArrayToStruct(buffer, ref tExternalGPSResult);

            return (iResult);
        }

        /// <summary>
        /// A pass-through with no buffer.
        /// </summary>
        public int DisableExternalGPSInput(ref TError tError)
        {
            int iResult = 0;

            iResult = TTNCF_DisableExternalGPSInput(ref tError);

            return (iResult);
        }

        /// <summary>
        /// The visibility flag is narrowed to int before it is forwarded.
        /// </summary>
        public int SetRouteSummaryVisible(ref TError tError, long aVisibility)
        {
            int iResult = TTNCF_SetRouteSummaryVisible(ref tError, (int)aVisibility);
            return (iResult);
        }

        public int ClearRoute(ref TError tError)
        {
            int iResult = 0;

            iResult = TTNCF_ClearRoute(ref tError);

            return (iResult);
        }

        /// <summary>
        /// The parameter string is zero-terminated and ASCII-encoded like every other text input.
        /// </summary>
        public int EnableRawGPSOutput(ref TError tError, string aStrParam)
        {
            int iResult;
            Byte[] aStrParamBytes = new Byte[aStrParam.Length + 1];
            iResult = System.Text.Encoding.ASCII.GetBytes(aStrParam, 0, aStrParam.Length, aStrParamBytes, 0);
            iResult = TTNCF_EnableRawGPSOutput(ref tError, aStrParamBytes);
            return (iResult);
        }

        public int DisableRawGPSOutput(ref TError tError)
        {
            int iResult = 0;

            iResult = TTNCF_DisableRawGPSOutput(ref tError);

            return (iResult);
        }

        /// <summary>
        /// Only the coordinate count is decoded; the buffer is discarded after the call.
        /// </summary>
        public int GetRouteCoordinates(ref TError tError, ref TRouteCoordinates aRouteCoordinates)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetRouteCoordinates(ref tError, buffer);
            TransformByteArrayToStruct(buffer, ref aRouteCoordinates);

            return (iResult);
        }

        /// <summary>
        /// Reuses the TVersion decoder, so the SDK version shares the 16-byte text plus
        /// build-number layout.
        /// </summary>
        public int GetSDKVersion(ref TError tError, ref TVersion tVersion)
        {
            int iResult;
            Byte[] buffer = new Byte[500];

            iResult = TTNCF_GetSDKVersion(ref tError, buffer);
            TransformByteArrayToStruct(buffer, ref tVersion);

            return (iResult);
        }

        /// <summary>
        /// These application-control wrappers forward the native int result without interpreting
        /// it.
        /// </summary>
        public int StartApplication(ref TError tError)
        {
            int iResult = 0;

            iResult = TTNCF_StartApplication(ref tError);

            return (iResult);
        }

        public int IsApplicationRunning(ref TError tError)
        {
            int iResult = 0;

            iResult = TTNCF_IsApplicationRunning(ref tError);

            return (iResult);
        }

        /// <summary>
        /// Has no TError, so failure can be seen only in the return value.
        /// </summary>
        public int TomTomApplicationToForeground()
        {
            int iResult = 0;

            iResult = TTNCF_TomTomApplicationToForeground();

            return (iResult);
        }

        public int StopApplication(ref TError tError)
        {
            int iResult = TTNCF_StopApplication(ref tError);
            return (iResult);
        }

        /// <summary>
        /// Has no TError. The native int result is returned as is.
        /// </summary>
        public int GetGPSFeedFile()
        {
            int iResult = 0;

            iResult = TTNCF_GetGPSFeedFile();

            return (iResult);
        }
        #endregion 

    }
}
