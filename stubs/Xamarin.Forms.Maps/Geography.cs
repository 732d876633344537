// Stand-in for Xamarin.Forms.Maps' geographic values: Position (latitude/longitude), Distance and
// MapSpan (a region: center plus latitude/longitude extent), on a spherical Earth.
using System;

namespace Xamarin.Forms.Maps
{
    public struct Position : IEquatable<Position>
    {
        /// <summary>Latitude is clamped to [-90, 90] and longitude to [-180, 180].</summary>
        public Position(double latitude, double longitude)
        {
            Latitude = Math.Min(Math.Max(latitude, -90d), 90d);
            Longitude = Math.Min(Math.Max(longitude, -180d), 180d);
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public bool Equals(Position other) => Latitude.Equals(other.Latitude) && Longitude.Equals(other.Longitude);
        public override bool Equals(object obj) => obj is Position other && Equals(other);
        public override int GetHashCode() => Latitude.GetHashCode() * 397 ^ Longitude.GetHashCode();
        public static bool operator ==(Position left, Position right) => left.Equals(right);
        public static bool operator !=(Position left, Position right) => !left.Equals(right);
        public override string ToString() => FormattableString.Invariant($"{Latitude}, {Longitude}");
    }

    public struct Distance : IEquatable<Distance>
    {
        internal const double EarthRadiusKm = 6371.0;

        public Distance(double meters) { Meters = meters; }

        public double Meters { get; }
        public double Kilometers => Meters / 1000d;

        /// <summary>
        /// This is the only factory here, whereas Xamarin.Forms.Maps' Distance also has FromMeters,
        /// FromMiles and a Miles property.
        /// </summary>
        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000d);

        public bool Equals(Distance other) => Meters.Equals(other.Meters);
        public override bool Equals(object obj) => obj is Distance other && Equals(other);
        public override int GetHashCode() => Meters.GetHashCode();
        public static bool operator ==(Distance left, Distance right) => left.Equals(right);
        public static bool operator !=(Distance left, Distance right) => !left.Equals(right);
        public override string ToString() => FormattableString.Invariant($"{Meters} m");
    }

    /// <summary>
    /// Unlike Xamarin.Forms.Maps' MapSpan, this stub has no Radius property and no WithZoom method.
    /// </summary>
    public sealed class MapSpan : IEquatable<MapSpan>
    {
        /// <summary>Kilometres in one degree of latitude (and of longitude at the equator).</summary>
        const double KmPerDegree = 2 * Math.PI * Distance.EarthRadiusKm / 360d;
        const double MinDegrees = 1e-6;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = Math.Min(Math.Max(latitudeDegrees, MinDegrees), 90d);
            LongitudeDegrees = Math.Min(Math.Max(longitudeDegrees, MinDegrees), 180d);
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        /// <summary>The region centred on center whose smaller half-side is radius.</summary>
        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latitudeDegrees = 2 * radius.Kilometers / KmPerDegree;
            double cos = CosLatitude(center);
            return new MapSpan(center, latitudeDegrees, cos < 1e-9 ? 180d : latitudeDegrees / cos);
        }

        static double CosLatitude(Position p) => Math.Cos(p.Latitude * Math.PI / 180d);

        public bool Equals(MapSpan other) => other is object && Center == other.Center && LatitudeDegrees.Equals(other.LatitudeDegrees) && LongitudeDegrees.Equals(other.LongitudeDegrees);
        public override bool Equals(object obj) => obj is MapSpan other && Equals(other);
        public override int GetHashCode() => Center.GetHashCode() * 397 ^ LatitudeDegrees.GetHashCode() * 31 ^ LongitudeDegrees.GetHashCode();
        public static bool operator ==(MapSpan left, MapSpan right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(MapSpan left, MapSpan right) => !(left == right);
        public override string ToString() => FormattableString.Invariant($"center {Center}, {LatitudeDegrees}° x {LongitudeDegrees}°");
    }
}
