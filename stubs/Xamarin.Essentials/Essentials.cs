// Stand-in for Xamarin.Essentials: the phone's devices (GPS, geocoding, accelerometer, flashlight,
// app version). This host has none of them; the position is set by the console host's `gps`
// command and nothing else invents a value.
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials {
    public enum DistanceUnits { Kilometers, Miles }
    public enum SensorSpeed { Default, UI, Game, Fastest }

    public class FeatureNotSupportedException : NotSupportedException {
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class Location {
        public Location(double latitude, double longitude) {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = DateTimeOffset.UtcNow;
        }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// Great-circle distance (haversine) on a sphere of the Earth's mean radius.
        /// </summary>
        public static double CalculateDistance(double latitudeStart, double longitudeStart, double latitudeEnd, double longitudeEnd, DistanceUnits units) {
            const double radiusKm = 6371.0;
            double ToRadians(double degrees) => degrees * Math.PI / 180.0;
            double dLat = ToRadians(latitudeEnd - latitudeStart);
            double dLon = ToRadians(longitudeEnd - longitudeStart);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(ToRadians(latitudeStart)) * Math.Cos(ToRadians(latitudeEnd)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double km = radiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return units == DistanceUnits.Kilometers ? km : km / 1.609344;
        }
    }

    public static class LocationExtensions {
        public static double CalculateDistance(this Location locationStart, double latitudeEnd, double longitudeEnd, DistanceUnits units) =>
            Location.CalculateDistance(locationStart.Latitude, locationStart.Longitude, latitudeEnd, longitudeEnd, units);
    }

    /// <summary>
    /// The GPS: no fix until the host sets one, as on a phone that has not found its position.
    /// </summary>
    public static class Geolocation {
        public static Location CurrentLocation { get; set; }

        public static Task<Location> GetLocationAsync() => Task.FromResult(Copy());
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Copy());

        static Location Copy() {
            var fix = CurrentLocation;
            return fix == null ? null : new Location(fix.Latitude, fix.Longitude) { Altitude = fix.Altitude, Timestamp = fix.Timestamp };
        }
    }

    public class Placemark {
        public Location Location { get; set; }
        public string Thoroughfare { get; set; }
        public string SubThoroughfare { get; set; }
    }

    /// <summary>
    /// No address service is reachable here: the placemark names the position itself.
    /// </summary>
    public static class Geocoding {
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude) {
            IEnumerable<Placemark> placemarks = new[] {
                new Placemark { Location = new Location(latitude, longitude), Thoroughfare = latitude.ToString(System.Globalization.CultureInfo.InvariantCulture), SubThoroughfare = longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) }
            };
            return Task.FromResult(placemarks);
        }
    }

    /// <summary>
    /// The installed version is the version of the program that runs the app.
    /// </summary>
    public static class VersionTracking {
        public static string CurrentVersion { get; set; } = (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version.ToString();
    }

    public struct AccelerometerData {
        public AccelerometerData(Vector3 acceleration) {
            Acceleration = acceleration;
        }
        public Vector3 Acceleration { get; }
    }

    public class AccelerometerChangedEventArgs : EventArgs {
        public AccelerometerChangedEventArgs(AccelerometerData reading) {
            Reading = reading;
        }
        public AccelerometerData Reading { get; }
    }

    /// <summary>
    /// This host has no motion sensor: monitoring can be started and stopped, and no reading
    /// arrives.
    /// </summary>
    public static class Accelerometer {
        public static event EventHandler<AccelerometerChangedEventArgs> ReadingChanged;
        public static bool IsMonitoring { get; private set; }

        public static void Start(SensorSpeed sensorSpeed) {
            IsMonitoring = true;
        }
        public static void Stop() {
            IsMonitoring = false;
        }
    }

    public static class Flashlight {
        public static bool IsOn { get; private set; }

        public static Task TurnOnAsync() {
            IsOn = true;
            return Task.CompletedTask;
        }
        public static Task TurnOffAsync() {
            IsOn = false;
            return Task.CompletedTask;
        }
    }
}
