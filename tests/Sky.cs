using System;

namespace Tenmon.Tests {
/// <summary>
/// An independent reckoning of the quantities the dial shows, from a universal time, with the
/// low-precision formulas of the astronomical almanacs. Angles in degrees.
/// </summary>
public static class Sky
{
	const double Rad = Math.PI / 180;

	public static double JulianDay(DateTime ut) {
		return ut.ToOADate() + 2415018.5;
	}

	public static double Turn(double degrees) {
		return (degrees % 360 + 360) % 360;
	}

	/// <summary>Greenwich mean sidereal time.</summary>
	public static double Sidereal(double jd) {
		return Turn(280.46061837 + 360.98564736629 * (jd - 2451545));
	}

	public static double SunLongitude(double jd) {
		double n = jd - 2451545;
		double g = (357.528 + 0.9856003 * n) * Rad;
		return Turn(280.460 + 0.9856474 * n + 1.915 * Math.Sin(g) + 0.020 * Math.Sin(2 * g));
	}

	public static double SunRightAscension(double jd) {
		double l = SunLongitude(jd) * Rad, e = (23.439 - 0.0000004 * (jd - 2451545)) * Rad;
		return Turn(Math.Atan2(Math.Cos(e) * Math.Sin(l), Math.Cos(l)) / Rad);
	}

	public static double SunDeclination(double jd) {
		return Math.Asin(Math.Sin(23.439 * Rad) * Math.Sin(SunLongitude(jd) * Rad)) / Rad;
	}

	/// <summary>Mars Sol Date, with 69.184 s from universal to terrestrial time.</summary>
	public static double MarsSolDate(double jd) {
		return (jd + 69.184 / 86400 - 2451549.5) / 1.0274912517 + 44796.0 - 0.0009626;
	}

	/// <summary>Mars' areocentric solar longitude, without the small perturbations.</summary>
	public static double MarsLs(double jd) {
		double t = jd + 69.184 / 86400 - 2451545;
		double m = (19.3871 + 0.52402073 * t) * Rad;
		return Turn(270.3871 + 0.524038496 * t + 10.691 * Math.Sin(m) + 0.623 * Math.Sin(2 * m) + 0.050 * Math.Sin(3 * m));
	}

	public static TimeSpan Hours(double hours) {
		return TimeSpan.FromHours((hours % 24 + 24) % 24);
	}
}
}
