using System;
using System.Globalization;
using Xunit;

namespace Tenmon.Tests {
/// <summary>The rules the jobs rest on, each where it could go wrong.</summary>
public class RuleTests
{
	static readonly CultureInfo En = JobTests.En;

	[Fact]
	public void RiseSet_DaylightSavingShiftsRiseTransitAndSetByOneHour() {
		using (var d = new Driver(JobTests.Ini(lon: "139.7", zone: "9", lat: "35.7"))) {
			string[] times = { "_imgbuttrise", "_imgbutttransit", "_imgbuttset" };
			d.Click("_mnuriseset");
			TimeSpan[] standard = Array.ConvertAll(times, t => TimeSpan.Parse(d.Text(t)));
			d.Settings("_numdst", "1");
			d.Press("_imgbutttoday");
			for (int i = 0; i < 3; i++) Assert.Equal(standard[i] + TimeSpan.FromHours(1), TimeSpan.Parse(d.Text(times[i])));
		}
	}

	[Fact]
	public void HourAngle_AscOrDscFollowsTheSideOfTheMeridian() {
		// A longitude where the sidereal angle and the sun's right ascension lie more than 180°
		// apart: past transit with the sun's RA above 180°, before it with the RA below.
		double jd = Sky.JulianDay(DateTime.UtcNow), ra = Sky.SunRightAscension(jd);
		double hourAngle = (540 - ra) / 2, lon = Sky.Turn(hourAngle + ra - Sky.Sidereal(jd) + 180) - 180;
		using (var d = new Driver(JobTests.Ini(lon: lon.ToString("R", En), mode: "3"))) {
			string side;
			TimeSpan shown = d.Readout(out side);
			Assert.Equal(hourAngle >= 180 ? " Asc" : " Dsc", side);
			Assert.InRange(Driver.Apart(shown, Sky.Hours(hourAngle / 15)), 0, 60);
		}
	}

	[Fact]
	public void Sidereal_IsRightWhenTheLocalDateIsAheadOfTheUniversalDate() {
		// A zone one hour ahead of the local hour puts universal time on the day before.
		double zone = DateTime.Now.Hour + 1;
		using (var d = new Driver(JobTests.Ini(lon: "139.7", zone: zone.ToString(En), mode: "2"))) {
			TimeSpan shown = d.Readout();
			double jd = Sky.JulianDay(DateTime.Now.AddHours(-zone));
			Assert.InRange(Driver.Apart(shown, Sky.Hours((Sky.Sidereal(jd) + 139.7) / 15)), 0, 3);
		}
	}

	[Fact]
	public void Seasons_ComeFromTheSunsAndMarsLongitudes() {
		using (var d = new Driver(JobTests.Ini())) {
			double jd = Sky.JulianDay(DateTime.UtcNow);
			Assert.InRange(Math.Abs(Sky.Turn(double.Parse(d.Var("var_l_sun"), En) - Sky.SunLongitude(jd) + 180) - 180), 0, 0.05);
			Assert.InRange(Math.Abs(Sky.Turn(double.Parse(d.Var("var_ls"), En) - Sky.MarsLs(jd) + 180) - 180), 0, 0.5);
		}
	}
}
}
