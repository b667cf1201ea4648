/*
 * xUnit tests that start the program through Driver, either with no tenmon.ini (a first run) or
 * with the nine lines built by Ini. Each test then works the program through its menus, buttons,
 * keys and settings form. It checks the window title, the clock readout, pixels of the dial
 * bitmap, control texts and the tenmon.ini written on exit. Every read or change of a control goes
 * through Driver.Do, so it runs on the program's own thread. Expected times come from Sky and
 * DateTime and are compared with Driver.Apart, which counts 23:59:59 and 00:00:01 as two seconds
 * apart.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tenmon.Tests {
/// <summary>One test for each job of the program, driven as a user drives it.</summary>
public class JobTests
{
	/// <summary>
	/// The colour expected at a point of the dial face that no hand, text or picture covers.
	/// </summary>
	public static readonly Color Dial = Color.FromArgb(0x20, 0x30, 0x50);
	/// <summary>
	/// Expected on the hour hand: 40 pixels out from the dial centre at a QVGA size, or at the
	/// centre itself at a VGA size.
	/// </summary>
	public static readonly Color Gold = Color.FromArgb(-10496);
	/// <summary>
	/// Numbers and dates are formatted and parsed with en-US, so a decimal point is used whatever
	/// the machine's culture.
	/// </summary>
	public static readonly CultureInfo En = new CultureInfo("en-US");

	/// <summary>tenmon.ini lines, in the order the program writes them.</summary>
	public static string[] Ini(string lon = "0", string zone = null, string dst = "0", string lat = "0", string lonMars = "0", string latMars = "0", string zoneMars = "0", string site = "0", string mode = "0") {
		// The zone defaults to the machine's current UTC offset, so the local-time readout matches
		// DateTime.Now. For example, Ini(site: "2") gives "0", "9", "0", "0", "0", "0", "0", "2",
		// "0" on a machine nine hours ahead of UTC.
		return new[] { lon, zone ?? Driver.SystemZone.ToString(En), dst, lat, lonMars, latMars, zoneMars, site, mode };
	}

	/// <summary>
	/// Form properties are read through Do because a control must be touched on the thread that
	/// created it.
	/// </summary>
	static string Title(Driver d) {
		return d.Do(() => d.Program.mainForm.Text);
	}

	static bool Visible(Driver d, string form) {
		return d.Do(() => d.Get<Form>(form).Visible);
	}

	[Fact]
	public void Start_Qvga_ShowsTheDialAndOpensSettingsOnFirstRun() {
		// No lines means tenmon.ini is deleted, so the settings form opens and the zone is filled
		// from the system.
		using (var d = new Driver()) {
			Assert.Equal("Local Time", Title(d));
			Assert.InRange(Driver.Apart(d.Readout(), DateTime.Now.TimeOfDay), 0, 2);
			DateTime now = DateTime.Now;
			// The hour hand turns 30° an hour plus a share for the minutes. At 3:30 that is 3.5 ×
			// 30 = 105°.
			double hour = (now.Hour % 12 + now.Minute / 60.0) * 30 * Math.PI / 180;
			// The centre is (120, 118) and screen y grows downward, so the cosine is subtracted.
			// At 3:00 the point checked is (160, 118).
			Assert.Equal(Gold, d.Pixel(120 + (int)(40 * Math.Sin(hour)), 118 - (int)(40 * Math.Cos(hour))));
			Assert.Equal(Dial, d.Pixel(5, 300));
			// Moon images are greys 40 + 6 × age in days; the age from the mean elongation.
			double age = Sky.Turn(297.8502 + 445267.1115 * (Sky.JulianDay(DateTime.UtcNow) - 2451545) / 36525) / 360 * 29.53;
			// If the red channel is 100, the image shown is (100 − 40) / 6 = 10 days old.
			int shown = (d.Pixel(216, 216).R - 40) / 6, apart = Math.Abs(shown - (int)Math.Round(age));
			// Ages wrap around at the end of the month. A shown 0 against an age that rounds to 29
			// gives apart 29, and 30 − 29 = 1, so the test passes.
			Assert.True(Math.Min(apart, 30 - apart) <= 1, "moon image " + shown + " for age " + age);
			Assert.True(d.Do(() => d.Get<Timer>("_timer1").Enabled && d.Get<Timer>("_timer1").Interval == 1000));
			Assert.True(d.Do(() => d.Get<Timer>("_timer2").Enabled && d.Get<Timer>("_timer2").Interval == 30000));
			Assert.IsType<NotifyIconNS.NotifyIcon>(d.Program.htControls["_ni"]);
			Assert.True(Visible(d, "_frmsetting"));
			Assert.Equal(Driver.SystemZone, double.Parse(d.Text("_txtzt"), En));
		}
	}

	/// <summary>
	/// The trait lets a run choose this test, which only holds when the primary screen is 480 wide,
	/// since the form takes the screen's bounds.
	/// </summary>
	[Fact, Trait("Screen", "VGA")]
	public void Start_Vga_DoublesTheLayoutAndTheDial() {
		using (var d = new Driver(Ini())) {
			Assert.Equal(new Rectangle(20, 100, 150, 50), d.Do(() => d.Get<Control>("_label1").Bounds));
			Assert.Equal(new Rectangle(0, 470, 480, 60), d.Do(() => d.Get<Control>("_imgbuttclock").Bounds));
			Assert.Equal(new Point(160, 100), d.Do(() => d.Get<Control>("_txtlon").Location));
			Assert.Equal(new Point(160, 280), d.Do(() => d.Get<Control>("_numdst").Location));
			Assert.Equal(new Point(20, 380), d.Do(() => d.Get<Control>("_cmbmars").Location));
			Assert.Equal(480, d.Do(() => d.Program.mainForm.Width));
			// Readout ticks the clock timer so the dial is drawn before its pixels are read.
			d.Readout();
			Assert.Equal(Gold, d.Pixel(240, 236));
			Assert.Equal(Dial, d.Pixel(10, 630));
		}
	}

	[Fact]
	public void TimeMenu_EarthModes_SetTheTitleAndShowThatTime() {
		using (var d = new Driver(Ini())) {
			d.Click("_mnuuniversal");
			Assert.Equal("Universal Time", Title(d));
			Assert.InRange(Driver.Apart(d.Readout(), DateTime.UtcNow.TimeOfDay), 0, 2);
			d.Click("_mnusidereal");
			Assert.Equal("Sidereal Time", Title(d));
			// Sidereal degrees are turned into hours by dividing by 15.
			Assert.InRange(Driver.Apart(d.Readout(), Sky.Hours(Sky.Sidereal(Sky.JulianDay(DateTime.UtcNow)) / 15)), 0, 3);
			d.Click("_mnuhourangle");
			Assert.Equal("Sun Hour Angle", Title(d));
			string side;
			TimeSpan shown = d.Readout(out side);
			double jd = Sky.JulianDay(DateTime.UtcNow);
			// The hour angle is sidereal time minus the sun's right ascension, and up to a minute
			// of difference is accepted. The side after the time is " Asc" or " Dsc".
			Assert.InRange(Driver.Apart(shown, Sky.Hours((Sky.Sidereal(jd) - Sky.SunRightAscension(jd)) / 15)), 0, 60);
			Assert.Contains(side, new[] { " Asc", " Dsc" });
			d.Click("_mnulocal");
			Assert.Equal("Local Time", Title(d));
			Assert.InRange(Driver.Apart(d.Readout(), DateTime.Now.TimeOfDay), 0, 2);
		}
	}

	[Fact]
	public void TimeMenu_MarsModes_ShowMarsTimesAndTheMarsPicture() {
		// Site 2 fills the Mars longitude 184.5215 and, as the saved settings show, a Mars zone of
		// 12.
		using (var d = new Driver(Ini(site: "2"))) {
			Assert.Equal("184.5215", d.Text("_txtlonmars"));
			d.Click("_mnumarsmtc");
			Assert.Equal("Mars MTC", Title(d));
			TimeSpan mtc = d.Readout();
			double msd = Sky.MarsSolDate(Sky.JulianDay(DateTime.UtcNow));
			Assert.InRange(Driver.Apart(mtc, Sky.Hours(24 * msd)), 0, 10);
			d.Click("_mnumarslmst");
			Assert.Equal("Mars LMST", Title(d));
			// LMST is MTC less the longitude in hours: 184.5215 / 15 ≈ 12.30 h.
			Assert.InRange(Driver.Apart(d.Readout(), mtc - TimeSpan.FromHours(184.5215 / 15)), 0, 3);
			d.Click("_mnumarslmzt");
			Assert.Equal("Mars LMZT", Title(d));
			Assert.InRange(Driver.Apart(d.Readout(), mtc + TimeSpan.FromHours(12)), 0, 3);
			Color mars = d.Pixel(216, 216);
			// The picture is read at the spot where the moon image sits in local time, and it must
			// be strongly red.
			Assert.True(mars.R > 150 && mars.G < 120 && mars.B < 90, "Mars picture: " + mars);
		}
	}

	[Fact]
	public void Settings_SitesFillMarsFieldsAndClosingPutsTheValuesToWork() {
		using (var d = new Driver(Ini())) {
			d.Click("_mnusidereal");
			TimeSpan before = d.Readout();
			// A longitude of 90 moves sidereal time on by 90 / 15 = 6 hours. The 2-second leeway
			// covers the time that passes between the two readouts.
			d.Settings("_cmbmars", "3", "_txtlon", "90");
			Assert.Equal(new[] { "5.5258", "-1.9483", "0" }, new[] { d.Text("_txtlonmars"), d.Text("_txtlatmars"), d.Text("_txtztmars") });
			Assert.InRange(Driver.Apart(d.Readout(), before + TimeSpan.FromHours(6)), 0, 2);
			// Site 0 is manual input, and choosing it resets the three Mars fields to 0.
			d.Settings("_cmbmars", "0");
			Assert.Equal(new[] { "0", "0", "0" }, new[] { d.Text("_txtlonmars"), d.Text("_txtlatmars"), d.Text("_txtztmars") });
			// The Mars zone is worked out again from the longitude, whatever was typed.
			d.Settings("_txtlonmars", "90", "_txtztmars", "5");
			// A longitude of 90 gives 90 / 15 = 6 hours, with the sign turned, so the zone is −6.
			Assert.Equal("-6", d.Text("_txtztmars"));
			d.Settings("_txtlonmars", "abc");
			// A longitude that is not a number makes the sub fail. Answering Yes lets the program
			// go on, so its thread is still alive.
			Assert.StartsWith("An error occurred on sub _getmarstimezone.", d.Answer("Yes"));
			Assert.True(d.Thread.IsAlive);
		}
	}

	[Fact]
	public void Settings_AreKeptInTenmonIniAndReadAtTheNextStart() {
		string[] lines;
		using (var d = new Driver()) {
			d.Settings("_txtlon", "139.7", "_txtlat", "35.7", "_txtzt", "9", "_numdst", "1", "_cmbmars", "2");
			d.Click("_mnumarslmst");
			// Exit writes tenmon.ini, which is read before the Driver's Dispose deletes it. Only
			// the first nine lines are compared, and the last one, 5, is the LMST mode.
			d.Exit();
			lines = File.ReadAllLines(Driver.Ini);
			Assert.Equal(new[] { "139.7", "9", "1", "35.7", "184.5215", "-14.7542", "12", "2", "5" }, lines.Take(9));
		}
		using (var d = new Driver(lines)) {
			Assert.Equal("Mars LMST", Title(d));
			// The settings form stays hidden when tenmon.ini exists.
			Assert.False(Visible(d, "_frmsetting"));
			Assert.Equal(new[] { "139.7", "35.7", "9", "184.5215" }, new[] { d.Text("_txtlon"), d.Text("_txtlat"), d.Text("_txtzt"), d.Text("_txtlonmars") });
			Assert.Equal(2, d.Do(() => d.Get<ComboBox>("_cmbmars").SelectedIndex));
			Assert.Equal(1m, d.Do(() => d.Get<NumericUpDown>("_numdst").Value));
			d.Settings("_cmbmars", "0", "_txtlonmars", "90", "_txtlatmars", "20");
			d.Exit();
			lines = File.ReadAllLines(Driver.Ini);
		}
		// Mars coordinates typed in under "Manual input" come back as they were saved.
		using (var d = new Driver(lines)) {
			Assert.Equal(new[] { "90", "20", "-6" }, new[] { d.Text("_txtlonmars"), d.Text("_txtlatmars"), d.Text("_txtztmars") });
		}
	}

	[Fact]
	public void RiseSet_ShowsTheDayAndStepsThroughDays() {
		using (var d = new Driver(Ini(lon: "139.7", zone: "9", lat: "35.7"))) {
			d.Click("_mnuriseset");
			Assert.True(Visible(d, "_frmriseset"));
			Assert.Equal("11:41:12", d.Text("_imgbutttransit"));
			TimeSpan rise = TimeSpan.Parse(d.Text("_imgbuttrise")), set = TimeSpan.Parse(d.Text("_imgbuttset"));
			Assert.True(rise < TimeSpan.Parse("11:41:12") && TimeSpan.Parse("11:41:12") < set);
			Assert.StartsWith("Daylight Hours: ", d.Text("_imgbuttday"));
			// Daylight hours are read after the 16 characters of "Daylight Hours: " and must equal
			// set minus rise to within a second.
			Assert.InRange(Driver.Apart(TimeSpan.Parse(d.Text("_imgbuttday").Substring(16)), set - rise), 0, 1);
			Func<int, string> day = n => DateTime.Now.AddDays(n).ToString("dddd MMMM d, yyyy", En);
			Assert.Equal(day(0), d.Text("_imgbuttdate"));
			d.Press("_imgbutttomorrow");
			Assert.Equal(day(1), d.Text("_imgbuttdate"));
			d.Press("_imgbuttyesterday");
			// Each expected date is counted from today, whatever date was shown before.
			Assert.Equal(day(-1), d.Text("_imgbuttdate"));
			d.Press("_imgbutttoday");
			Assert.Equal(day(0), d.Text("_imgbuttdate"));
			// Near the poles the sun stays up or down; 0.83° allows for refraction and the limb.
			double declination = Sky.SunDeclination(Sky.JulianDay(DateTime.UtcNow));
			foreach (int pole in new[] { 1, -1 }) {
				d.Settings("_txtlat", (89.9 * pole).ToString(En));
				// Today is pressed after the settings change so the day is worked out again at the
				// new latitude.
				d.Press("_imgbutttoday");
				Assert.Equal(new[] { "no rise", "no set" }, new[] { d.Text("_imgbuttrise"), d.Text("_imgbuttset") });
				// With a declination of +20, the north pole (pole 1) gives 20 > −0.83, which is 24
				// hours of daylight. The south pole gives −20, which is 0 hours.
				Assert.Equal(declination * pole > -0.83 ? "24 Hours Daylight" : "0 Hours Daylight", d.Text("_imgbuttday"));
			}
		}
	}

	[Fact]
	public void About_ShowsTheVersionEndingInTheNetVersion() {
		using (var d = new Driver(Ini())) {
			// The item is clicked without waiting, since the message box blocks the program's
			// thread until Answer presses a button in it.
			d.ClickToDialog("_mnuabout");
			Assert.EndsWith(".NET Ver " + Environment.Version, d.Answer("OK"));
		}
	}

	[Fact]
	public void DownloadCab_OpensTheUrlWithTheSystemHandler() {
		string dir = Path.Combine(Path.GetTempPath(), "tenmon-handler"), opened = Path.Combine(dir, "opened");
		Directory.CreateDirectory(dir);
		File.Delete(opened);
		// A script named xdg-open, put first on PATH, writes its arguments to a file so the URL
		// opened can be read back.
		File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$@\" > " + opened + "\n");
		System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
		string path = Environment.GetEnvironmentVariable("PATH");
		// The driver is started after PATH is changed, because the program runs in this process
		// and starts xdg-open with this process's PATH.
		Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
		try {
			using (var d = new Driver(Ini())) {
				d.Click("_mnuupdate");
				Driver.Wait(() => File.Exists(opened) && File.ReadAllText(opened) != "");
				Assert.Equal("http://www.astroclock.example/tenmon/tenmon.cab", File.ReadAllText(opened).Trim());
			}
		} finally {
			// Restored so later tests find the real handler.
			Environment.SetEnvironmentVariable("PATH", path);
		}
	}

	[Fact]
	public void Backlight_EachClickFlipsTheCheckAndTheBacklight() {
		TextWriter stdout = Console.Out;
		var output = new StringWriter();
		// The backlight calls only write their names to the console, so stdout is captured to see
		// them.
		Console.SetOut(output);
		try {
			using (var d = new Driver(Ini())) {
				d.Click("_mnubacklight");
				Assert.True(d.Do(() => d.Get<MenuItem>("_mnubacklight").Checked));
				// After the first click the output must be exactly this one line.
				Assert.Equal("BackLightOn", output.ToString().Trim());
				d.Click("_mnubacklight");
				Assert.False(d.Do(() => d.Get<MenuItem>("_mnubacklight").Checked));
				Assert.EndsWith("BackLightNormal", output.ToString().Trim());
			}
		} finally {
			Console.SetOut(stdout);
		}
	}

	[Fact]
	public void Minimize_SendsTheWindowsToTheBackground() {
		using (var d = new Driver()) {
			d.Click("_mnuminimize");
			// With no tenmon.ini the settings form is open too, and every open form has to end up
			// minimized.
			Driver.Wait(() => d.Do(() => Application.OpenForms.Cast<Form>().All(f => f.WindowState == FormWindowState.Minimized)));
		}
	}

	[Fact]
	public void HardKeys_EnterStepsTheModeAndDownMinimizes() {
		// Mode 6 is Mars MTC, and Enter steps on from it to mode 0, Local Time.
		using (var d = new Driver(Ini(mode: "6"))) {
			Assert.Equal("Mars MTC", Title(d));
			d.Keys("Return");
			Assert.Equal("Local Time", Title(d));
			d.Keys("Return");
			Assert.Equal("Universal Time", Title(d));
			// Redrawn at once: the readout already shows universal time.
			Assert.InRange(Driver.Apart(TimeSpan.Parse(d.Text("_imgbuttclock")), DateTime.UtcNow.TimeOfDay), 0, 2);
			d.Keys("Down");
			Driver.Wait(() => d.Do(() => d.Program.mainForm.WindowState == FormWindowState.Minimized));
		}
	}

	[Fact]
	public void TrayIcon_AClickShowsTheDial() {
		using (var d = new Driver(Ini())) {
			d.Click("_mnuminimize");
			Driver.Wait(() => d.Do(() => d.Program.mainForm.WindowState == FormWindowState.Minimized));
			// The private Windows Forms icon inside the wrapper is fetched so its protected
			// OnClick can raise a click, as a user's click on the tray does.
			object icon = typeof(NotifyIconNS.NotifyIcon).GetField("icon", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d.Program.htControls["_ni"]);
			d.Do(() => icon.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(icon, new object[] { EventArgs.Empty }));
			Driver.Wait(() => d.Do(() => d.Program.mainForm.WindowState == FormWindowState.Normal && d.Program.mainForm.Visible));
		}
	}

	[Fact]
	public void Errors_YesGoesOnAndNoEndsTheProgram() {
		// A longitude of "x" makes the sidereal sub fail.
		using (var d = new Driver(Ini(lon: "x"))) {
			d.Click("_mnusidereal");
			Assert.StartsWith("An error occurred on sub _sidereal.", d.Answer("Yes"));
			// After Yes both timers are still running.
			Assert.True(d.Do(() => d.Get<Timer>("_timer1").Enabled && d.Get<Timer>("_timer2").Enabled));
			// Answering No on the next error box ends the program.
			Assert.EndsWith("Continue?", d.Answer("No"));
			Assert.True(d.Thread.Join(20000), "the program did not end");
		}
	}

	[Fact]
	public void Exit_SavesTheSettingsClosesEverythingAndEnds() {
		using (var d = new Driver()) {
			d.Settings("_txtlon", "12.5");
			// The timer is fetched before exit because exit empties htControls, after which Get
			// would give null.
			Timer timer = d.Get<Timer>("_timer1");
			d.Exit();
			Assert.Equal("12.5", File.ReadAllLines(Driver.Ini)[0]);
			Assert.Empty(d.Program.htControls);
			Assert.False(timer.Enabled);
			Assert.True(d.Program.quitFlag);
		}
	}
}
}
