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
        const double MetersPerMile = 1609.344;

        public Distance(double meters) { Meters = meters; }

        public double Meters { get; }
        public double Kilometers => Meters / 1000d;
        public double Miles => Meters / MetersPerMile;

        public static Distance FromMeters(double meters) => new Distance(meters);
        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000d);
        public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);

        /// <summary>Great-circle distance (haversine).</summary>
        public static Distance BetweenPositions(Position from, Position to)
        {
            double Rad(double degrees) => degrees * Math.PI / 180d;
            double dLat = Rad(to.Latitude - from.Latitude), dLon = Rad(to.Longitude - from.Longitude);
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Rad(from.Latitude)) * Math.Cos(Rad(to.Latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
            return FromKilometers(2 * EarthRadiusKm * Math.Asin(Math.Min(1d, Math.Sqrt(h))));
        }

        public bool Equals(Distance other) => Meters.Equals(other.Meters);
        public override bool Equals(object obj) => obj is Distance other && Equals(other);
        public override int GetHashCode() => Meters.GetHashCode();
        public static bool operator ==(Distance left, Distance right) => left.Equals(right);
        public static bool operator !=(Distance left, Distance right) => !left.Equals(right);
        public override string ToString() => FormattableString.Invariant($"{Meters} m");
    }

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

        /// <summary>Half the smaller side of the region.</summary>
        public Distance Radius => Distance.FromKilometers(Math.Min(LatitudeDegrees * KmPerDegree, LongitudeDegrees * KmPerDegree * CosLatitude(Center)) / 2d);

        /// <summary>The region centred on center whose smaller half-side is radius.</summary>
        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latitudeDegrees = 2 * radius.Kilometers / KmPerDegree;
            double cos = CosLatitude(center);
            return new MapSpan(center, latitudeDegrees, cos < 1e-9 ? 180d : latitudeDegrees / cos);
        }

        /// <summary>The same centre, with the extent divided by zoomFactor (above 1 zooms in).</summary>
        public MapSpan WithZoom(double zoomFactor) => new MapSpan(Center, LatitudeDegrees / zoomFactor, LongitudeDegrees / zoomFactor);

        static double CosLatitude(Position p) => Math.Cos(p.Latitude * Math.PI / 180d);

        public bool Equals(MapSpan other) => other is object && Center == other.Center && LatitudeDegrees.Equals(other.LatitudeDegrees) && LongitudeDegrees.Equals(other.LongitudeDegrees);
        public override bool Equals(object obj) => obj is MapSpan other && Equals(other);
        public override int GetHashCode() => Center.GetHashCode() * 397 ^ LatitudeDegrees.GetHashCode() * 31 ^ LongitudeDegrees.GetHashCode();
        public static bool operator ==(MapSpan left, MapSpan right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(MapSpan left, MapSpan right) => !(left == right);
        public override string ToString() => FormattableString.Invariant($"center {Center}, {LatitudeDegrees}° x {LongitudeDegrees}°");
    }
}
