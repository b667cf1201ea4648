/*
 * Runs an astronomical clock. The constructor builds the forms, controls, menus and timers in
 * initialize, sets the screen scale and constants in _globals, then _app_start restores settings
 * from tenmon.ini, starts both timers and enters the message loop. A one-second timer draws the
 * clock face and the hour, minute and second hands for the time scale chosen by var_at, from 0 to
 * 6: local, universal, sidereal, sun hour angle and three Mars times. A 30-second timer refreshes
 * the Julian day, the Sun and Moon longitudes and the Mars seasonal longitude, which the
 * one-second draw reads. State lives in string fields converted with the en-US culture on each
 * use, so most methods read their inputs from and write their results to these shared fields. The
 * settings form feeds values back into the fields, and closing the main form writes the settings
 * to the INI file.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Collections;
using System.Globalization;

using Dbasic.EnhancedControls;
using NotifyIconNS;

namespace Dbasic {
public class b4p
{
	/// <summary>
	/// Conversions between numbers and the string fields use this culture, so the var_ fields and
	/// tenmon.ini keep "." as the decimal separator whatever the device's regional settings are.
	/// Passing false for useUserOverride means user changes to en-US settings do not affect it.
	/// </summary>
	public static CultureInfo cul = new CultureInfo("en-US", false); 
	/// <summary>
	/// Delegate shapes for the subs stored in htSubs, one for each count of string arguments. Every
	/// sub returns a string, and "" when it has nothing to return.
	/// </summary>
	public delegate string del0();
	public delegate string del1(string a);
	public delegate string del2(string a, string b);
	public delegate string del3(string a, string b, string c);
	
	public CaseInsensitiveComparer caseNotCompare;
	public Comparer caseCompare;
	public CCompareNumbers numbersCompare;
	private Other Other;
	public string dateFormat;
	public string timeFormat;
	public string b4pdir;
	private string[] var_args;
	private string cPPC;
	public System.Threading.Thread tdRunning;
	public System.Exception lastError;
	
	/// <summary>
	/// Both start as null. ShowError closes mainForm only when it is set, and the constructor runs
	/// the message loop only on a non-null shownForm, which CloseProgram clears.
	/// </summary>
	public CEnhancedForm mainForm = null;
	public CEnhancedForm shownForm = null;
	public Color transColor = Color.Violet;
	public SolidBrush foreBrush = new SolidBrush(Color.Violet);
	public CEnhancedObject CEnhancedObject = null;
	/// <summary>
	/// Set when the user declines to continue after an error, or when the program closes. ShowError
	/// then returns true without asking again.
	/// </summary>
	public bool quitFlag = false;
	/// <summary>
	/// Maps each sub name to its delegate and is filled in initialize. A duplicate name would make
	/// Hashtable.Add throw.
	/// </summary>
	public Hashtable htSubs = new Hashtable();
	/// <summary>
	/// Maps "_" plus the lower-case control name to the object. _drawpointer and _changetovga build
	/// that key from a name, so they only reach objects registered under that form of key.
	/// </summary>
	public Hashtable htControls = new Hashtable();
	public ASCIIEncoding ae = new ASCIIEncoding();
	public string sender = "";
	/// <summary>
	/// Open readers and writers keyed by handle name. _readinifile and _saveinifile use "c1" and
	/// remove it after closing, and CloseProgram closes whatever is still listed.
	/// </summary>
	public Hashtable htStreams = new Hashtable();
	private string[] localVars = null;
	private Random rnd = new Random();
	/// <summary>
	/// The fields from here to _label7 hold the objects created in initialize. Each field name,
	/// with its leading underscore, is also its htControls key.
	/// </summary>
	private CEnhancedForm _frmriseset = null;
	private CEnhancedImageButton _imgbuttdate = null;
	private CEnhancedImageButton _imgbutttomorrow = null;
	private CEnhancedImageButton _imgbutttoday = null;
	private CEnhancedImageButton _imgbuttyesterday = null;
	private CEnhancedImageButton _imgbuttday = null;
	private CEnhancedImageButton _imgbuttset = null;
	private CEnhancedImageButton _imgbutttransit = null;
	private CEnhancedImageButton _imgbuttrise = null;
	private CEnhancedForm _frmmain = null;
	private ArrayList _ilmoon = null;
	private CEnhancedTimer _timer2 = null;
	private ArrayList _imagelist = null;
	private CEnhancedImageButton _imgbuttclock = null;
	private CEnhancedTimer _timer1 = null;
	private CEnhancedMenu _mnufile = null;
	private CEnhancedMenu _mnuabout = null;
	private CEnhancedMenu _mnuupdate = null;
	private CEnhancedMenu _mnusettings = null;
	private CEnhancedMenu _mnubacklight = null;
	private CEnhancedMenu _mnuminimize = null;
	private CEnhancedMenu _mnutime = null;
	private CEnhancedMenu _mnulocal = null;
	private CEnhancedMenu _mnuuniversal = null;
	private CEnhancedMenu _mnusidereal = null;
	private CEnhancedMenu _mnuhourangle = null;
	private CEnhancedMenu _mnuriseset = null;
	private CEnhancedMenu _mnusep0 = null;
	private CEnhancedMenu _mnumarslmzt = null;
	private CEnhancedMenu _mnumarslmst = null;
	private CEnhancedMenu _mnumarsmtc = null;
	private CEnhancedForm _frmsetting = null;
	private CEnhancedCombo _cmbmars = null;
	private CEnhancedLabel _label6 = null;
	private CEnhancedLabel _label5 = null;
	private CEnhancedTextBox _txtztmars = null;
	private CEnhancedTextBox _txtlatmars = null;
	private CEnhancedTextBox _txtlonmars = null;
	private CEnhancedTextBox _txtlon = null;
	private CEnhancedTextBox _txtzt = null;
	private CEnhancedNumUpDown _numdst = null;
	private CEnhancedTextBox _txtlat = null;
	private CEnhancedLabel _label4 = null;
	private CEnhancedImageButton _imagebutton3 = null;
	private CEnhancedLabel _label3 = null;
	private CEnhancedLabel _label2 = null;
	private CEnhancedLabel _label1 = null;
	private CEnhancedLabel _label7 = null;
	/// <summary>
	/// _ni, _hk and _hard are created later, in _app_start. _ni stays null when cPPC is "false".
	/// </summary>
	private NotifyIconNS.NotifyIcon _ni = null;
	private System.HardKeys _hk = null;
	private System.Hardware _hard = null;
	
	/// <summary>
	/// Arrays kept as object and cast at each use. var_ax and var_ay hold the four pointer corners
	/// for _drawpointer, var_ti the seven window titles indexed by var_at, var_ss the season names
	/// per 90° quadrant and hemisphere, and var_site the Mars sites as name, longitude and
	/// latitude. _globals allocates them.
	/// </summary>
	private object var_ax = null;
	private object var_ay = null;
	private object var_ti = null;
	private object var_ss = null;
	private object var_controls = null;
	private object var_site = null;
	/// <summary>
	/// Earth DST in whole hours, 0 or 1 as limited by _numdst.Maximum. Added to the zone var_zt, it
	/// forms the offset var_dt.
	/// </summary>
	private string var_dst = "";
	/// <summary>
	/// Mars longitude in degrees for the chosen site. _getmarstimezone turns it into the zone
	/// var_mzt, and _marslmstime subtracts it.
	/// </summary>
	private string var_lmars = "";
	/// <summary>
	/// Obliquity in radians used by _ecliptic2equator; 0.409074 rad is about 23.44°.
	/// </summary>
	private string var_ep = "";
	/// <summary>
	/// Time-scale index from 0 to 6. It picks the clock source in _timer1_tick and the window title
	/// from var_ti. The menu handlers and the Enter key set it, and it is saved as the ninth INI
	/// line.
	/// </summary>
	private string var_at = "";
	private string var_gb = "";
	/// <summary>
	/// Mars sol date, rewritten from the current ticks by each of the three Mars time methods.
	/// </summary>
	private string var_msd = "";
	private string var_pi2 = "";
	/// <summary>
	/// Epoch in ticks for the sol count: the parsed fixed start date plus the zone offset var_dt.
	/// Subtracting it from local DateTime.Now.Ticks therefore measures UT time elapsed since the
	/// epoch.
	/// </summary>
	private string var_dm = "";
	/// <summary>
	/// Solar longitude in degrees, 0 to 360, written by _sunlongitude and read for the moon age and
	/// the Earth seasons.
	/// </summary>
	private string var_l_sun = "";
	/// <summary>
	/// Clock centre in pixels: 120 and 118 scaled by var_fg.
	/// </summary>
	private string var_xc = "";
	private string var_yc = "";
	private string var_ut = "";
	/// <summary>
	/// Earth zone offset in hours east of UT, such as "9" or "-5.5".
	/// </summary>
	private string var_zt = "";
	/// <summary>
	/// Sun hour angle in degrees, 0 to 360, set by _hourangle.
	/// </summary>
	private string var_ha = "";
	/// <summary>
	/// Tick count of the time to show. Only its hour, minute and second are read, through new
	/// DateTime(ticks).
	/// </summary>
	private string var_ht = "";
	/// <summary>
	/// Screen scale factor: 1 for a 240-pixel-wide screen, 2 for a 480-pixel one.
	/// </summary>
	private string var_fg = "";
	/// <summary>
	/// Local sidereal time in degrees, 0 to 360, from _sidereal.
	/// </summary>
	private string var_sl = "";
	private string var_dez = "";
	/// <summary>
	/// Mars zone in whole hours, from -12 to 12, derived from var_lmars.
	/// </summary>
	private string var_mzt = "";
	/// <summary>
	/// Julian day of the present moment in UT, set by _timer2_tick and again by _sidereal.
	/// </summary>
	private string var_jd = "";
	private string var_bmars = "";
	/// <summary>
	/// Right ascension in radians, 0 to 2π. var_dez holds the matching declination.
	/// </summary>
	private string var_raz = "";
	private string var_lmst = "";
	/// <summary>
	/// Earth zone plus DST as a tick count.
	/// </summary>
	private string var_dt = "";
	private string var_rad = "";
	private string var_lmzt = "";
	/// <summary>
	/// Mars seasonal longitude in degrees, 0 to 360, from _seasonallongitude.
	/// </summary>
	private string var_ls = "";
	/// <summary>
	/// Moon age in days since new moon, from 0 to about 29.53.
	/// </summary>
	private string var_mage = "";
	private string var_backlight = "";
	/// <summary>
	/// Earth longitude in degrees, east positive as used in the transit and sidereal formulas.
	/// var_gb is the latitude.
	/// </summary>
	private string var_gl = "";
	
	[STAThread]
	static void Main(string[] args) {
		// Constructing b4p runs the whole program, including the message loop, inside the
		// constructor.
		new b4p(args);
	}
	
	private double ParseNum(string s) {
		// An empty string reads as 0, so an unset field counts as zero. Any other text must parse
		// as an en-US number; otherwise the FormatException reaches the caller's catch and
		// ShowError.
		return s == "" ? 0d : double.Parse(s, cul);
	}
	
	private void AddRuntimeEvent(string name, string eventName, string subName) {
		// A control that implements IEnhancedControl takes the event binding itself. Any other
		// object is passed, together with its name, to CEnhancedObject.
		if (htControls[name] is IEnhancedControl) ((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName); else CEnhancedObject.AddRunTimeEvent(htControls[name], name, eventName, subName);
	}
	
	public bool CompareEqual(string rSide, string lSide) {
		// Treats "" and "0" as equal, so an unset field matches zero. Other values must match as
		// exact strings, so "3" and "3.0" differ.
		if (lSide == "" && rSide == "0" || lSide == "0" && rSide == "") return true; else return lSide == rSide;
	}
	
	public bool ShowError(Exception ex, string subName) {
		Cursor.Current = Cursors.Default;
		
		if (!quitFlag) {
			// Only timers running at the moment of the error are stopped and listed. Answering Yes
			// restarts exactly those and leaves the ones that were already off.
			ArrayList alTimers = new ArrayList();
			foreach (DictionaryEntry de in htControls) {
				object obj = de.Value;
				if (obj is Timer && ((Timer)obj).Enabled) {
					((Timer)obj).Enabled = false;
					alTimers.Add(obj);
				}
			}
			
			// Yes is the default button. No sets quitFlag and closes mainForm if it is set. The
			// return value tells the caller whether the program is stopping.
			if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Error,MessageBoxDefaultButton.Button1) == DialogResult.No) {
				quitFlag = true;
				
				if (mainForm != null) mainForm.Close();
				return true;
			} else {
				foreach (Timer tm in alTimers) tm.Enabled = true;
				return false;
			}
		} else return true;
	}
	
	public void CloseProgram() {
		// quitFlag is set first, so any ShowError raised while closing returns true without a
		// dialog.
		quitFlag = true;
		shownForm = null;

		if (CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
		
		// Every stream still listed is closed, including an INI file left open by a failed read or
		// write.
		foreach (DictionaryEntry de in htStreams) {
			((IStream)de.Value).Close();
		}
		htStreams.Clear();
		
		// Secondary forms are closed and timers stopped before disposal; the main form is left for
		// the message loop to close. Dispose errors are swallowed so that one failing object does
		// not stop the rest.
		foreach (DictionaryEntry de in htControls) {
			object obj = de.Value;
			if (obj is CEnhancedForm && obj != mainForm) ((CEnhancedForm)obj).Close();
			else if (obj is Timer) {
				((Timer)obj).Enabled = false;
			}
			try {
				if (obj != null && obj is IDisposable) ((IDisposable)obj).Dispose();
			} catch {}
		}
		htControls.Clear();
		GC.Collect();
		
		Cursor.Current = Cursors.Default;
	}
	
	public b4p(string[] args) {
		try {
			var_args = args;
			// Both helpers exist before initialize, which calls Other for every bitmap, and before
			// _app_start, which registers objects with CEnhancedObject.
			CEnhancedObject = new CEnhancedObject(this);
			Other = new Other(this);
		
			// dateFormat must stay "MM/dd/yyyy" until _app_start parses the Mars epoch string with
			// it; _app_start then switches it to the display format.
			dateFormat = "MM/dd/yyyy";
			timeFormat = "HH:mm";
			
			tdRunning = System.Threading.Thread.CurrentThread;
			
			// CodeBase is a URI, so the directory name starts with "file:\" (on Mono "file:" and
			// the absolute path). That prefix is removed to give a plain path for the INI file.
			b4pdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
			cPPC="true";
			if (b4pdir.StartsWith("file:\\")) {
				b4pdir = b4pdir.Remove(0, 6);
				// cPPC becomes "false" only when that prefix was found and the platform is not WinCE,
				// that is on a Windows desktop. It picks the About text and whether the tray icon is
				// created.
				if (Environment.OSVersion.Platform != System.PlatformID.WinCE) cPPC="false";
			} else if (b4pdir.StartsWith("file:")) b4pdir = b4pdir.Remove(0, 5); // cPPC stays "true" on Mono.
			
			// The order matters. initialize creates the controls and timers, _globals allocates
			// the arrays and sets the var_fg that _app_start fills and reads, and _app_start then
			// loads the settings and starts the timers.
			initialize();
			_globals();
			_app_start();
			
			// Application.Run happens only if shownForm has been set by then; otherwise the
			// constructor returns and the program ends.
			if (shownForm != null) Application.Run(shownForm);
		} catch (Exception ex) {
			// Any exception thrown here ends in this message, including one from initialize, which
			// has no catch of its own. The other two calls catch their own errors through
			// ShowError.
			MessageBox.Show("Error loading program.\n" + ex.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
		}
	}
	
	private string _globals() {
		try {
			var_ax = new string[4];
			var_ay = new string[4];
			var_ti = new string[7];
			var_ss = new string[5, 2];
			var_controls = new string[0];
			var_site = new string[35, 3];
			// Rounds width/240 to the nearest whole number. For example, 240 px gives 1, 480 px
			// gives 2, and 320 px gives floor(1.83) = 1.
			var_fg = (Math.Floor((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 240d + 0.5))).ToString(cul);
			var_xc = (120 * ParseNum(var_fg)).ToString(cul);
			var_yc = (118 * ParseNum(var_fg)).ToString(cul);
			// Degrees per radian. Angles are divided by it to get radians and multiplied by it to
			// get degrees back.
			var_rad = (57.29577951308238).ToString(cul);
			var_pi2 = (6.28318530717958).ToString(cul);
			var_ep = ("0.409074");
			var_backlight = ("false");
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_globals");
			return "";
		}
	}

	private string _pai(string var_x) {
		try {
			// Reduces a radian angle to 0..2π with floor, so negative angles wrap too. For
			// example, -1 gives -1 − floor(-0.159)·2π = -1 + 6.283 = 5.283.
			return (ParseNum(var_x) - Math.Floor(ParseNum(var_x) / ParseNum(var_pi2)) * ParseNum(var_pi2)).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_pai");
			return "";
		}
	}
			
	private string _marslmstime() {
		try {
			// Elapsed Earth days since the epoch (ticks / 8.64E+11, the ticks in a day) are scaled
			// by 0.97324… to sols. The constant 44795.9998 is the sol date when the elapsed time
			// is zero.
			var_msd = (((DateTime.Now.Ticks)-ParseNum(var_dm)) / 8.64E+11 * 0.97324429671416083 + 44795.9998).ToString(cul);
			// The longitude divided by 360 is a fraction of a sol. It is subtracted, so a larger
			// longitude gives an earlier local time.
			var_lmst = (ParseNum(var_msd) - (ParseNum(var_lmars)) / 360).ToString(cul);
			// The fraction of the sol becomes ticks within one day. For example, 44800.25 gives
			// 0.25 × 24 × 3.6E+10 = 2.16E+11 ticks, shown as 06:00:00.
			return ((ParseNum(var_lmst) - Math.Floor(ParseNum(var_lmst))) * 24 * 3.6E+10).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_marslmstime");
			return "";
		}
	}
			
	private string _mnuabout_click() {
		string version = ""; 
		
		try {
			// cPPC picks the platform line. The rest of the text is fixed, apart from the .NET
			// version read from _hard, which _app_start must already have created.
			if (cPPC == "true") {
				version = "Tenmondokei Pocket PC\r\n";
			} else {
				version = "Tenmondokei for Windows\r\n";
			}
			version = version + "Japanese for Astro-Clock\r\n";
			version = version + "Ver 0.53 (provided as-is)\r\n";
			version = version + "Sample Author\r\n";
			version = version + "http://www.astroclock.example/\r\n";
			version = version + "author@astroclock.example\r\n";
			version = version + "\r\n";
			version = version + "Basic4PPC Ver 6.30\r\n";
			version = version + ".NET Ver " + _hard.NetVersion + "";
			MessageBox.Show(version, " About Tenmondokei", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnuabout_click");
			return "";
		}
	}
			
	private string _app_start() {
		try {
			// Calling Remove before Add keeps Hashtable.Add from throwing if the key is already
			// present when _app_start runs again.
			htControls.Remove("_hard");
			
			_hard = new System.Hardware();
			htControls.Add("_hard", _hard);
			// Each runtime object is also registered once, under its name, in
			// CEnhancedObject.htShemotAzamim, and its events are routed to
			// CEnhancedObject.MetapelEruim.
			if (!CEnhancedObject.htShemotAzamim.Contains(_hard)) CEnhancedObject.htShemotAzamim.Add(_hard, "_hard");
			_hard.GCCollect();
			htControls.Remove("_hk");
			
			// The key object is built on the form looked up by the name "frmMain", with three
			// fixed flags.
			_hk = new System.HardKeys((System.Windows.Forms.Form)CEnhancedObject.GetControlStringOrRef("frmMain"), bool.Parse("true"), bool.Parse("false"), bool.Parse("true"));
			htControls.Add("_hk", _hk);
			if (!CEnhancedObject.htShemotAzamim.Contains(_hk)) CEnhancedObject.htShemotAzamim.Add(_hk, "_hk");
			_hk.HardKeyPressed += new EventHandler(CEnhancedObject.MetapelEruim);
			
			// The tray icon exists only when cPPC is "true"; its click is handled by _ni_click,
			// which shows the main form.
			if (cPPC.ToLower(cul) == "true") {
				
				htControls.Remove("_ni");
				_ni = new NotifyIconNS.NotifyIcon();
				htControls.Add("_ni", _ni);
				if (!CEnhancedObject.htShemotAzamim.Contains(_ni)) CEnhancedObject.htShemotAzamim.Add(_ni, "_ni");
				_ni.Click += new EventHandler(CEnhancedObject.MetapelEruim);
				
				_ni.Add();
			}
			
			// Control geometry is doubled only when the scale is 2 or more. The background images
			// are instead scaled by var_fg when they are drawn.
			if (ParseNum(var_fg) > 1) {
				_changetovga();
			}
			((String[])var_ti)[0] = "Local Time";
			((String[])var_ti)[1] = "Universal Time";
			((String[])var_ti)[2] = "Sidereal Time";
			((String[])var_ti)[3] = "Sun Hour Angle";
			((String[])var_ti)[4] = "Mars LMZT";
			((String[])var_ti)[5] = "Mars LMST";
			((String[])var_ti)[6] = "Mars MTC";
			((String[,])var_ss)[0, 0] = "Spring";
			((String[,])var_ss)[0, 1] = "Autumn";
			((String[,])var_ss)[1, 0] = "Summer";
			((String[,])var_ss)[1, 1] = "Winter";
			((String[,])var_ss)[2, 0] = "Autumn";
			((String[,])var_ss)[2, 1] = "Spring";
			((String[,])var_ss)[3, 0] = "Winter";
			((String[,])var_ss)[3, 1] = "Summer";
			// The Replace chain leaves "HH:mm:ss" unchanged. The time labels and the clock readout
			// use this format.
			timeFormat = "HH:mm:ss".Replace("M", "m").Replace("S", "s").Replace("T", "t");
			_readinifile();
			// Zone plus DST as a tick count, for example (9 + 1) h × 3.6E+10 = 3.6E+11. It needs
			// var_zt and var_dst, so it runs after _readinifile. _frmsetting_close recomputes it.
			var_dt = ((ParseNum(var_zt) + ParseNum(var_dst)) * 3.6E+10).ToString(cul);
			// The epoch string is parsed while dateFormat is still "MM/dd/yyyy", and var_dt is
			// added so that the Mars methods can subtract the sum from local ticks.
			var_dm = (Other.DateTimeParse(("01/06/2000"), dateFormat) + ParseNum(var_dt)).ToString(cul);
			// Becomes "dddd MMMM d, yyyy" (weekday, month name, day, year) for the date line in
			// _daylength. The parse above has to come first.
			dateFormat = "dddd mmmm d, yyyy".ToLower(cul).Replace("m", "M");
			// _timer2_tick runs once before _timer1_tick so that var_l_sun, var_mage and var_ls
			// are already set when the first frame picks the season names and the moon image.
			_timer2.Enabled = bool.Parse("true");
			_timer2_tick();
			_timer1.Enabled = bool.Parse("true");
			_timer1_tick();
			_frmmain.show();
			// No INI file means a first run, so the settings form opens over the main form,
			// showing the defaults set by _readinifile.
			if (!File.Exists(Path.Combine(b4pdir, "tenmon.ini"))) {
				_frmsetting.show();
			}
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_app_start");
			return "";
		}
	}
			
	private string _ecliptic2equator(string var_elg, string var_ebg) {
		string var_xg = "";
		string var_yg = "";
		string var_zg = "";
		
		try {
			// Rotates the ecliptic unit vector about the x axis by the obliquity var_ep. The
			// inputs are radians: longitude var_elg and latitude var_ebg.
			var_xg = (Math.Cos(ParseNum(var_ebg)) * Math.Cos(ParseNum(var_elg))).ToString(cul);
			var_yg = (Math.Cos(ParseNum(var_ebg)) * Math.Sin(ParseNum(var_elg)) * Math.Cos(ParseNum(var_ep)) - Math.Sin(ParseNum(var_ebg)) * Math.Sin(ParseNum(var_ep))).ToString(cul);
			var_zg = (Math.Cos(ParseNum(var_ebg)) * Math.Sin(ParseNum(var_elg)) * Math.Sin(ParseNum(var_ep)) + Math.Sin(ParseNum(var_ebg)) * Math.Cos(ParseNum(var_ep))).ToString(cul);
			// The arguments go to _atnq's (x, y) parameters as (y, x), so it returns atan(y/x)
			// placed in 0..2π by the sign of x.
			var_raz = _atnq(var_yg, var_xg);
			// The declination is atan of z over the projected length, so it lies in -π/2..π/2.
			// Results leave through var_raz and var_dez, not through the return value.
			var_dez = Math.Atan(ParseNum(var_zg) / Math.Sqrt(ParseNum(var_xg) * ParseNum(var_xg) + ParseNum(var_yg) * ParseNum(var_yg))).ToString(cul);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_ecliptic2equator");
			return "";
		}
	}
  
	private string _mnumarslmst_click() {
		try {
			var_at = "5";
			// Only var_at and the title change; _timer1_tick uses the new source at its next tick.
			// The other time-scale menu handlers follow the same pattern with their own index.
			_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnumarslmst_click");
			return "";
		}
	}
			
	private string _hrs(string var_x) {
		try {
			// Wraps hours to 0..24. For example, 25 gives 1 and -3 gives 21.
			return (ParseNum(var_x) - Math.Floor(ParseNum(var_x) / 24) * 24).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_hrs");
			return "";
		}
	}
			
	private string _marslmztime() {
		try {
			var_msd = (((DateTime.Now.Ticks)-ParseNum(var_dm)) / 8.64E+11 * 0.97324429671416083 + 44795.9998).ToString(cul);
			// The Mars zone in hours, divided by 24, is a fraction of a sol added to the sol date,
			// whereas LMST subtracts the longitude.
			var_lmzt = (ParseNum(var_msd) + ParseNum(var_mzt) / 24).ToString(cul);
			// Only the fraction of the sol is kept, as ticks within one day.
			return ((ParseNum(var_lmzt) - Math.Floor(ParseNum(var_lmzt))) * 24 * 3.6E+10).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_marslmztime");
			return "";
		}
	}
			
	/// <summary>
	/// var_db is the day offset from today: -1, 0 or 1 from the buttons. The results go straight
	/// into the rise/set form labels rather than into fields.
	/// </summary>
	private string _daylength(string var_db) {
		string transit = "";
		string denominator = "";
		string daylight = "";
		string sunrise = "";
		string declination = "";
		string ratio = "";
		string numerator = "";
		string sunset = "";
		
		try {
			// Approximate solar declination from the day of year. 0.39795 is sin 23.45°, and 186
			// shifts the day count to the reference point of the phase term. The day of year plus
			// the offset is the target day, so yesterday on 1 January gives day 0, and the formula
			// accepts it because it is continuous.
			declination = Math.Asin(0.39795 * Math.Cos(0.2163108 + 2 * Math.Atan(0.9671396 * Math.Tan(0.0086 * (DateTime.Now.DayOfYear + ParseNum(var_db) - 186))))).ToString(cul);
			// numerator and denominator give ratio = (sin 0.8333° + sin φ sin δ)/(cos φ cos δ),
			// which is the negative cosine of the half-day hour angle H0 for a horizon dip of
			// 0.8333°. φ is var_gb, in degrees.
			numerator = (Math.Sin(0.833334/ParseNum(var_rad)) + Math.Sin(ParseNum(var_gb)/ParseNum(var_rad)) * Math.Sin(ParseNum(declination))).ToString(cul);
			denominator = (Math.Cos(ParseNum(var_gb)/ParseNum(var_rad)) * Math.Cos(ParseNum(declination))).ToString(cul);
			// Clock hour of solar noon without the equation of time: the zone meridian minus the
			// longitude, in 15° steps, plus 12 and DST. For example, zone 9 at 139.7° east gives
			// (135 − 139.7)/15 + 12 = 11.69 h.
			transit = ((ParseNum(var_zt) * 15 - ParseNum(var_gl)) / 360 * 24 + 12 + ParseNum(var_dst)).ToString(cul);
			ratio = (ParseNum(numerator) / ParseNum(denominator)).ToString(cul);
			// When |ratio| > 1 there is no horizon crossing. A ratio above 1 means the sun stays
			// up all day; below -1 it stays down.
			if (Math.Abs(ParseNum(ratio)) > 1) {
				_imgbuttrise.Text = "no rise";
				_imgbutttransit.Text = (new DateTime((long)(ParseNum(transit) * 3.6E+10)).ToString(timeFormat, cul)).ToString(cul);
				_imgbuttset.Text = "no set";
				if (ParseNum(ratio) > 0) {
					_imgbuttday.Text = "24 Hours Daylight";
				}
				if (ParseNum(ratio) < 0) {
					_imgbuttday.Text = "0 Hours Daylight";
				}
			} else {
				// 7.6394… is 24/π. Because H0 = π − acos(ratio), the day length 2·H0·12/π equals
				// 24 − (24/π)·acos(ratio). For example, ratio 0 gives 24 − 12 = 12 h.
				daylight = (24 - 7.6394372684109836 * Math.Acos(ParseNum(ratio))).ToString(cul);
				// Rise is transit minus half the day length, so it carries DST through transit, and
				// a fixed 0.15 h (9 min) is added as well. The same offset is used for set, so the
				// two stay symmetric about that point.
				sunrise = (ParseNum(transit) - ParseNum(daylight)/2 + 0.15).ToString(cul);
				sunset = (ParseNum(transit) + ParseNum(daylight)/2 + 0.15).ToString(cul);
				// Hours are shown by building a DateTime of hours × 3.6E+10 ticks and formatting
				// its time part. The date part is dropped, so 25 h would read 01:00.
				_imgbuttrise.Text = (new DateTime((long)(ParseNum(sunrise) * 3.6E+10)).ToString(timeFormat, cul)).ToString(cul);
				_imgbutttransit.Text = (new DateTime((long)(ParseNum(transit) * 3.6E+10)).ToString(timeFormat, cul)).ToString(cul);
				_imgbuttset.Text = (new DateTime((long)(ParseNum(sunset) * 3.6E+10)).ToString(timeFormat, cul)).ToString(cul);
				_imgbuttday.Text = "Daylight Hours: " + (new DateTime((long)(ParseNum(daylight) * 3.6E+10)).ToString(timeFormat, cul)).ToString(cul);
			}
			// The date line is today plus var_db days, in ticks of 8.64E+11 per day, formatted
			// with dateFormat.
			_imgbuttdate.Text = (new DateTime((long)((DateTime.Now).Ticks + ParseNum(var_db) * 864000000000L)).ToString(dateFormat, cul)).ToString(cul);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_daylength");
			return "";
		}
	}
			
	private string _hourangle() {
		try {
			// _sidereal refreshes var_jd and var_sl first, so _sunlongitude works on the same
			// instant. The Sun's longitude then enters the conversion in radians, with latitude 0.
			_sidereal();
			_sunlongitude();
			_ecliptic2equator((ParseNum(var_l_sun) / ParseNum(var_rad)).ToString(cul), "0");
			// var_ha keeps the hour angle reduced to 0..360 for the Asc/Dsc label in _timer1_tick.
			// The returned value is the same angle converted to ticks.
			var_ha = _ang((ParseNum(var_sl) - ParseNum(var_raz) * ParseNum(var_rad)).ToString(cul));
			// For example, 90° / 15 = 6 h = 2.16E+11 ticks, shown as 06:00:00.
			return (double.Parse(var_ha, cul) / 15 * 3.6E+10).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_hourangle");
			return "";
		}
	}
			
	private string _saveinifile() {
		string index = "";
		
		try {
			// Overwrites tenmon.ini in UTF-8 (append is false) and lists the writer as "c1", so
			// CloseProgram can close it if a later line fails. Add throws if "c1" is still listed.
			htStreams.Add("c1", new CStreamWriter(Path.Combine(b4pdir, "tenmon.ini"), false, Encoding.UTF8));
			((StreamWriter)htStreams[("c1")]).WriteLine(_txtlon.Text);
			((StreamWriter)htStreams[("c1")]).WriteLine(_txtzt.Text);
			((StreamWriter)htStreams[("c1")]).WriteLine(_numdst.Value.ToString(cul));
			((StreamWriter)htStreams[("c1")]).WriteLine(_txtlat.Text);
			((StreamWriter)htStreams[("c1")]).WriteLine(_txtlonmars.Text);
			((StreamWriter)htStreams[("c1")]).WriteLine(_txtlatmars.Text);
			((StreamWriter)htStreams[("c1")]).WriteLine(_txtztmars.Text);
			((StreamWriter)htStreams[("c1")]).WriteLine(_cmbmars.SelectedIndex.ToString(cul));
			((StreamWriter)htStreams[("c1")]).WriteLine(var_at);
			// Twenty "0" padding lines follow, for step 1 to 20. _readinifile stops after the
			// ninth line and does not read them.
			index = "1";
			
			double limit = 20;
			double step = double.Parse(index, cul);
			for (; step <= limit; step += 1) {
				((StreamWriter)htStreams[("c1")]).WriteLine("0");
				index = step.ToString(cul);
			}
			// Closing and removing "c1" lets the next read or save add it again.
			if (htStreams.Contains("c1")) {
				((IStream)htStreams[("c1")]).Close();
				htStreams.Remove("c1");
				GC.Collect();
			}
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_saveinifile");
			return "";
		}
	}
			
	private string _mnuriseset_click() {
		try {
			// Draws _imagelist[2] over the rise/set form at 240 × 200, scaled by var_fg, then
			// fills in today's labels before showing the form.
			_frmriseset.drawImage(_frmriseset.graphics, Other.GetBitmapFromString(_imagelist[2]), (int)(0*ParseNum(var_fg)), (int)(0*ParseNum(var_fg)), (int)(240*ParseNum(var_fg)), (int)(200*ParseNum(var_fg)));
			_daylength("0");
			_frmriseset.show();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnuriseset_click");
			return "";
		}
	}
			
	private string _gettimezone() {
		try {
			// timeFormat is borrowed for "zzz", which formats the current UTC offset, such as
			// "+09:00" or "-05:30". It is set back to "HH:mm:ss" below.
			timeFormat = "zzz".Replace("M", "m").Replace("S", "s").Replace("T", "t");
			string offset = DateTime.Now.ToString(timeFormat, cul);
			// Hours come from characters 1–2 and minutes from 4–5. For example, "-05:30" gives 5 +
			// 30/60 = 5.5, negated to -5.5. This is the offset in effect now, so it already
			// includes any daylight saving.
			double hours = double.Parse(offset.Substring(1, 2), cul) + double.Parse(offset.Substring(4, 2), cul) / 60;
			var_zt = (offset.StartsWith("-") ? -hours : hours).ToString(cul);
			timeFormat = "HH:mm:ss".Replace("M", "m").Replace("S", "s").Replace("T", "t");
			return var_zt;
		} catch(Exception ex) {
			ShowError(ex, "_gettimezone");
			return "";
		}
	}
			
	private string _changetovga() {
		string cc = "";
		try {
			// GetControls returns control names. The htControls key is "_" plus the lower-cased
			// name.
			var_controls = Other.GetControls("");
			cc = ("0");
			double limit = ((Array)var_controls).GetLength(0) - 1;
			double step = double.Parse(cc, cul);
			for (; step <= limit; ) {
				bool found = false;
				string ct = Other.ControlType(("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul)).ToString(cul);
				while (true) {
					// Only these five control types are scaled; forms, menus and timers keep their
					// settings.
					if (ct == "NumUpDown" || ct == "TextBox" || ct == "Label" || ct == "ImageButton" || ct == "ComboBox") {
						((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Left = (int)(2*(((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Left));
						((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Top = (int)(2*(((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Top));
						((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Height = (int)(2*(((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Height));
						((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Width = (int)(2*(((Control)htControls[("_" + ((("" + (((String[])var_controls)[int.Parse(cc, cul)])).ToString(cul))).ToLower(cul))]).Width));
						found = true;
					}
					// The loop exits after one pass. Only an empty type string loops again, as
					// "0", which matches nothing.
					if (found || ct != "") break;
					ct = ("0");
				}
				cc = (step += 1).ToString(cul);
			}
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_changetovga");
			return "";
		}
	}
			
	private string _frmmain_close() {
		try {
			// Settings are saved whenever the main form closes, taken from the settings controls'
			// current contents.
			_saveinifile();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_frmmain_close");
			return "";
		}
	}
			
	private string _sunlongitude() {
		string ms = "";
		string centuries = "";
		string e0 = "";
		
		try {
			// Julian centuries since JD 2451545, with 0.00074074 day (64 s) added.
			centuries = ((ParseNum(var_jd) - 2451545 + 0.00074074) / 36525).ToString(cul);
			// The mean longitude in degrees is converted to radians. ms is the mean anomaly and e0
			// the equation of centre, both also in radians.
			var_l_sun = ((280.46644999999998 + 36000.769830000003 * ParseNum(centuries) + 0.0003032*(ParseNum(centuries)*new DDouble(2)))/ParseNum(var_rad)).ToString(cul);
			ms = ((357.5291 + 35999.050299999997 * ParseNum(centuries) - 0.0001559*(ParseNum(centuries)*new DDouble(2)) - 0.00000048*(ParseNum(centuries)*new DDouble(3)))/ParseNum(var_rad)).ToString(cul);
			e0 = (((1.9146 - 0.004817 * ParseNum(centuries) - 0.000014*(ParseNum(centuries)*new DDouble(2))) * Math.Sin(ParseNum(ms)) + (0.019993 - 0.00010099999999999999*ParseNum(centuries)) * Math.Sin(2 * ParseNum(ms)) + 0.00029 * Math.Sin(3 * ParseNum(ms)))/ParseNum(var_rad)).ToString(cul);
			// The sum is reduced to 0..2π by _pai and turned back into degrees, so var_l_sun ends
			// in 0..360.
			var_l_sun = (double.Parse(_pai((ParseNum(var_l_sun) + ParseNum(e0)).ToString(cul)), cul) * ParseNum(var_rad)).ToString(cul);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_sunlongitude");
			return "";
		}
	}
			
	private string _ni_click() {
		try {
			_frmmain.show();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_ni_click");
			return "";
		}
	}
			
	private string _timer2_tick() {
		try {
			// Ticks / 8.64E+11 is days since tick zero, and 1721425.5 is the Julian day of tick
			// zero. Subtracting zone plus DST, in days, turns local time into UT. This timer fires
			// every 30 s.
			var_jd = ((DateTime.Now.Ticks) / 8.64E+11 + 1721425.5 - (ParseNum(var_zt) + ParseNum(var_dst)) / 24).ToString(cul);
			// Sun before Moon: _moonlongitude reads var_l_sun to get the moon age.
			_sunlongitude();
			_moonlongitude();
			_seasonallongitude();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_timer2_tick");
			return "";
		}
	}
			
	private string _atnq(string var_x, string var_y) {
		string e = "";
		
		try {
			// Divides by var_y first, then fixes the quadrant: a negative y adds π, and a positive
			// y with a negative x adds 2π, so a non-zero y gives 0..2π. For example, x = -1, y =
			// -1 gives atan(1) + π = 3.93.
			e = Math.Atan(ParseNum(var_x) / ParseNum(var_y)).ToString(cul);
			if (ParseNum(var_y) < 0) {
				e = (ParseNum(e) + 3.14159265358979).ToString(cul);
			}
			if (ParseNum(var_y) > 0 && ParseNum(var_x) < 0) {
				e = (ParseNum(e) + ParseNum(var_pi2)).ToString(cul);
			}
			return e;
		} catch(Exception ex) {
			ShowError(ex, "_atnq");
			return "";
		}
	}
			
	private string _mnuuniversal_click() {
		try {
			var_at = "1";
			_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnuuniversal_click");
			return "";
		}
	}
			
	private string _frmsetting_close() {
		try {
			// Copies the settings text straight into the fields. The values are parsed only when
			// they are used, so unparsable text surfaces through ShowError in a later computation.
			var_gl = _txtlon.Text;
			var_gb = _txtlat.Text;
			var_zt = _txtzt.Text;
			var_dst = _numdst.Value.ToString(cul);
			var_lmars = _txtlonmars.Text;
			var_bmars = _txtlatmars.Text;
			// The Mars zone is recomputed from the longitude and written back, replacing whatever
			// was typed into _txtztmars.
			_getmarstimezone();
			_txtztmars.Text = var_mzt;
			// The zone offset, and the Mars epoch shifted by it, follow the new zone and DST.
			var_dm = (ParseNum(var_dm) - ParseNum(var_dt) + (ParseNum(var_zt) + ParseNum(var_dst)) * 3.6E+10).ToString(cul);
			// var_dt is updated after var_dm because the line above subtracts its old value. For
			// example, going from zone 9 without DST to zone 9 with DST moves var_dm by +3.6E+10.
			var_dt = ((ParseNum(var_zt) + ParseNum(var_dst)) * 3.6E+10).ToString(cul);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_frmsetting_close");
			return "";
		}
	}
			
	private string _ang(string var_x) {
		try {
			// Wraps degrees to 0..360. For example, 370 gives 10 and -30 gives 330.
			return ((ParseNum(var_x) - Math.Floor(ParseNum(var_x) / 360) * 360)).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_ang");
			return "";
		}
	}
			
	private string _mnuupdate_click() {
		try {
			// Hands the download address to Other.Shell with an empty first argument.
			Other.Shell("", "http://www.astroclock.example/tenmon/tenmon.cab");
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnuupdate_click");
			return "";
		}
	}
			
	private string _mnubacklight_click() {
		try {
			// ("" + bool) yields "True" or "False". Lower-casing it makes the field toggle between
			// "true" and "false".
			var_backlight = ("" + (!(var_backlight.ToLower(cul) == "true"))).ToString(cul).ToLower(cul);
			if (var_backlight.ToLower(cul) == "true") {
				_hard.BackLightOn();
			} else {
				_hard.BackLightNormal();
			}
			// The menu check mark follows the field.
			_mnubacklight.Checked = bool.Parse(var_backlight.ToLower(cul));
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnubacklight_click");
			return "";
		}
	}
			
	private string _seasonallongitude() {
		string perturbation = "";
		string meansun = "";
		string centre = "";
		string anomaly = "";
		string rate = "";
		string days = "";
		try {
			// Days since JD 2451545. Every term below is linear or periodic in this count.
			days = (ParseNum(var_jd) - 2451545).ToString(cul);
			// Mean anomaly reduced to 0..360 degrees, then converted to radians for the sines in
			// centre.
			anomaly = (double.Parse(_ang((19.387 + 0.52402074999999996 * ParseNum(days)).ToString(cul)), cul) / ParseNum(var_rad)).ToString(cul);
			// Mean-sun angle in degrees, 0..360.
			meansun = _ang((270.3863 + 0.5240384*ParseNum(days)).ToString(cul));
			rate = (0.985626 / ParseNum(var_rad)).ToString(cul);
			// Seven periodic terms in degrees. Each is a cosine of rate × days over its own
			// divisor, plus a phase converted to radians.
			perturbation = (0.0071 * Math.Cos(ParseNum(rate) * ParseNum(days) / 2.2353 + 49.409 / ParseNum(var_rad))).ToString(cul);
			perturbation = (ParseNum(perturbation) + 0.0057 * Math.Cos(ParseNum(rate) * ParseNum(days) / 2.7543 + 168.173 / ParseNum(var_rad))).ToString(cul);
			perturbation = (ParseNum(perturbation) + 0.0039 * Math.Cos(ParseNum(rate) * ParseNum(days) / 1.1177 + 191.837 / ParseNum(var_rad))).ToString(cul);
			perturbation = (ParseNum(perturbation) + 0.0037 * Math.Cos(ParseNum(rate) * ParseNum(days) / 15.7866 + 21.736 / ParseNum(var_rad))).ToString(cul);
			perturbation = (ParseNum(perturbation) + 0.0021 * Math.Cos(ParseNum(rate) * ParseNum(days) / 2.1354 + 15.704 / ParseNum(var_rad))).ToString(cul);
			perturbation = (ParseNum(perturbation) + 0.002 * Math.Cos(ParseNum(rate) * ParseNum(days) / 2.4694 + 95.527999999999992 / ParseNum(var_rad))).ToString(cul);
			perturbation = (ParseNum(perturbation) + 0.0018 * Math.Cos(ParseNum(rate) * ParseNum(days) / 32.8493 + 49.095 / ParseNum(var_rad))).ToString(cul);
			// Equation of centre in degrees: a five-term sine series in the anomaly, plus the
			// periodic terms.
			centre = ((10.691 + 3E-06*ParseNum(days)) * Math.Sin(ParseNum(anomaly)) + 0.623 * Math.Sin(2 * ParseNum(anomaly)) + 0.05 * Math.Sin(3 * ParseNum(anomaly)) + 0.005 * Math.Sin(4 * ParseNum(anomaly)) + 0.0005 * Math.Sin(5 * ParseNum(anomaly)) + ParseNum(perturbation)).ToString(cul);
			// var_ls, in 0..360, selects the Mars season names in _timer1_tick through
			// floor(var_ls / 90).
			var_ls = _ang((ParseNum(meansun) + ParseNum(centre)).ToString(cul));
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_seasonallongitude");
			return "";
		}
	}
			
	private string _imgbuttyesterday_click() {
		try {
			// Redraws the rise/set labels for the day before today.
			_daylength("-1");
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_imgbuttyesterday_click");
			return "";
		}
	}
			
	private string _timer1_tick() {
		try {
			// The background is chosen by scale: _imagelist[0] for var_fg 1 and [1] for 2. It is
			// drawn over the whole 240 × 320 face, scaled.
			_frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_imagelist[(int)(ParseNum(var_fg) - 1)]), (int)(0*ParseNum(var_fg)), (int)(0*ParseNum(var_fg)), (int)(240*ParseNum(var_fg)), (int)(320*ParseNum(var_fg)));
			bool found = false;
			// Selects on var_at, each case giving a tick count in var_ht. An empty var_at loops
			// once more as "0" (local time). A value outside 0..6 matches nothing, so var_ht keeps
			// its last value.
			string ct = var_at;
			while (true) {
				if (ct == "0") {
					var_ht = ((DateTime.Now.Ticks)).ToString(cul);
					found = true;
				} else if (ct == "1") {
					// Local ticks minus var_dt give UT.
					var_ht = ((DateTime.Now.Ticks)-ParseNum(var_dt)).ToString(cul);
					found = true;
				} else if (ct == "2") {
					var_ht = _sidereal();
					found = true;
				} else if (ct == "3") {
					var_ht = _hourangle();
					found = true;
				} else if (ct == "4") {
					var_ht = _marslmztime();
					found = true;
				} else if (ct == "5") {
					var_ht = _marslmstime();
					found = true;
				} else if (ct == "6") {
					var_ht = _marsmtctime();
					found = true;
				}
				if (found || ct != "") break;
				ct = ("0");
			}
			// Hour hand at 30° per hour. For example, 14:30 gives (14 % 12 + 30/60) × 30 = 75°.
			// Lengths and widths are in 240-pixel units times var_fg, and colours are ARGB ints
			// for Color.FromArgb.
			_drawpointer(var_xc, var_yc, (((new DateTime((long)ParseNum(var_ht)).Hour % 12d) + (new DateTime((long)ParseNum(var_ht)).Minute / 60d)) * 30).ToString(cul), (70 * ParseNum(var_fg)).ToString(cul), (0 * ParseNum(var_fg)).ToString(cul), (50 * ParseNum(var_fg)).ToString(cul), (5 * ParseNum(var_fg)).ToString(cul), (5 * ParseNum(var_fg)).ToString(cul), ("-10496"), ("true"), ("frmMain"));
			// Minute hand at 6° per minute, longer (90) and with a smaller hub circle (2) than the
			// hour hand.
			_drawpointer(var_xc, var_yc, ((new DateTime((long)ParseNum(var_ht)).Minute) * 6).ToString(cul), (90 * ParseNum(var_fg)).ToString(cul), (0 * ParseNum(var_fg)).ToString(cul), (50 * ParseNum(var_fg)).ToString(cul), (5 * ParseNum(var_fg)).ToString(cul), (2 * ParseNum(var_fg)).ToString(cul), ("-10496"), ("true"), ("frmMain"));
			// Second hand, also 6° per unit. Its base starts at 93 instead of 0 and no line is
			// drawn, so only a short marker moves near the rim.
			_drawpointer(var_xc, var_yc, ((new DateTime((long)ParseNum(var_ht)).Second) * 6).ToString(cul), (113 * ParseNum(var_fg)).ToString(cul), (93 * ParseNum(var_fg)).ToString(cul), (93 * ParseNum(var_fg)).ToString(cul), (5 * ParseNum(var_fg)).ToString(cul), (0 * ParseNum(var_fg)).ToString(cul), ("-23040"), ("false"), ("frmMain"));
			if (CompareEqual(var_at, "3")) {
				// An hour angle from 180 up means the sun is east of the meridian, which is shown
				// as Asc; below 180 it is shown as Dsc.
				if (ParseNum(var_ha) >= 180) {
					_imgbuttclock.Text = (((new DateTime((long)ParseNum(var_ht)).ToString(timeFormat, cul)).ToString(cul)) + " Asc");
				}
				else {
					_imgbuttclock.Text = (((new DateTime((long)ParseNum(var_ht)).ToString(timeFormat, cul)).ToString(cul)) + " Dsc");
				}
			}
			else {
				_imgbuttclock.Text = ((new DateTime((long)ParseNum(var_ht)).ToString(timeFormat, cul)).ToString(cul));
			}
			// Mars scales (4 to 6) show the Mars seasons and the Mars picture _ilmoon[31]. The
			// Earth scales show the Earth seasons from var_l_sun and the moon-phase image.
			if (ParseNum(var_at) >= 4) {
				// Row floor(var_ls/90): for example, 100° gives row 1, which is "Summer" for the
				// north and "Winter" for the south.
				_frmmain.drawString(_frmmain.graphics, "NH: " + (((String[,])var_ss)[(int)Math.Floor(ParseNum(var_ls) / 90), 0]), 8, 2, 2, 400, 400, Color.FromArgb(-1));
				_frmmain.drawString(_frmmain.graphics, "SH: " + (((String[,])var_ss)[(int)Math.Floor(ParseNum(var_ls) / 90), 1]), 8, (int)(180*ParseNum(var_fg)), 2, 600, 400, Color.FromArgb(-1));
				_frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_ilmoon[31]), (int)(200*ParseNum(var_fg)), (int)(200*ParseNum(var_fg)), (int)(232*ParseNum(var_fg)), (int)(232*ParseNum(var_fg)));
			} else {
				_frmmain.drawString(_frmmain.graphics, "NH: " + (((String[,])var_ss)[(int)Math.Floor(ParseNum(var_l_sun) / 90), 0]), 8, 2, 2, 400, 400, Color.FromArgb(-1));
				_frmmain.drawString(_frmmain.graphics, "SH: " + (((String[,])var_ss)[(int)Math.Floor(ParseNum(var_l_sun) / 90), 1]), 8, (int)(180*ParseNum(var_fg)), 2, 600, 400, Color.FromArgb(-1));
				// The moon age, rounded to whole days, picks one of the 31 phase images. For
				// example, 14.6 days gives floor(15.1) = 15.
				_frmmain.drawImage(_frmmain.graphics, Other.GetBitmapFromString(_ilmoon[(int)Math.Floor(ParseNum(var_mage) + 0.5)]), (int)(200*ParseNum(var_fg)), (int)(200*ParseNum(var_fg)), (int)(232*ParseNum(var_fg)), (int)(232*ParseNum(var_fg)));
			}
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_timer1_tick");
			return "";
		}
	}
			
	private string _mnuhourangle_click() {
		try {
			var_at = "3";
			_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnuhourangle_click");
			return "";
		}
	}
			
	private string _mnumarsmtc_click() {
		try {
			var_at = "6";
			_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnumarsmtc_click");
			return "";
		}
	}
			
	/// <summary>
	/// Angles are degrees clockwise from 12 o'clock: x grows with sin and y shrinks with cos,
	/// because screen y points down. For example, angle 90 with length 70 puts the tip at (x+70,
	/// y).
	/// </summary>
	private string _drawpointer(string var_x, string var_y, string var_angle, string var_len, string var_pstart, string var_wstart, string var_wsize, string var_radius, string var_color, string var_line, string var_target) {
		string sinangle = "";
		string cosangle = "";
		
		try {
			sinangle = Math.Sin(ParseNum(var_angle) / ParseNum(var_rad)).ToString(cul);
			cosangle = Math.Cos(ParseNum(var_angle) / ParseNum(var_rad)).ToString(cul);
			((String[])var_ax)[0] = (ParseNum(var_x) + ParseNum(var_len)*ParseNum(sinangle)).ToString(cul);
			((String[])var_ay)[0] = (ParseNum(var_y) - ParseNum(var_len)*ParseNum(cosangle)).ToString(cul);
			((String[])var_ax)[1] = (ParseNum(var_x) + ParseNum(var_wstart)*ParseNum(sinangle) + ParseNum(var_wsize)*ParseNum(cosangle)).ToString(cul);
			((String[])var_ay)[1] = (ParseNum(var_y) - ParseNum(var_wstart)*ParseNum(cosangle) + ParseNum(var_wsize)*ParseNum(sinangle)).ToString(cul);
			((String[])var_ax)[2] = (ParseNum(var_x) + ParseNum(var_pstart)*ParseNum(sinangle)).ToString(cul);
			((String[])var_ay)[2] = (ParseNum(var_y) - ParseNum(var_pstart)*ParseNum(cosangle)).ToString(cul);
			((String[])var_ax)[3] = (ParseNum(var_x) + ParseNum(var_wstart)*ParseNum(sinangle) - ParseNum(var_wsize)*ParseNum(cosangle)).ToString(cul);
			((String[])var_ay)[3] = (ParseNum(var_y) - ParseNum(var_wstart)*ParseNum(cosangle) - ParseNum(var_wsize)*ParseNum(sinangle)).ToString(cul);
			// The optional line runs from the centre to the tip. Then a filled polygon and a
			// filled hub circle of var_radius are drawn on the target form, looked up as "_" plus
			// its lower-cased name.
			if (var_line.ToLower(cul) == "true") {
				((CEnhancedForm)htControls[("_" + var_target.ToLower(cul))]).line(((CEnhancedForm)htControls[("_" + var_target.ToLower(cul))]).graphics, (int)ParseNum(var_x), (int)ParseNum(var_y), (int)ParseNum(((String[])var_ax)[0]), (int)ParseNum(((String[])var_ay)[0]), Color.FromArgb((int)ParseNum(var_color)), false, false);
			}
			((CEnhancedForm)htControls[("_" + var_target.ToLower(cul))]).polygon(((CEnhancedForm)htControls[("_" + var_target.ToLower(cul))]).graphics, (String[])var_ax, 0, (String[])var_ay, 0, 4, Color.FromArgb((int)ParseNum(var_color)), true);
			((CEnhancedForm)htControls[("_" + var_target.ToLower(cul))]).circle(((CEnhancedForm)htControls[("_" + var_target.ToLower(cul))]).graphics, (int)ParseNum(var_x), (int)ParseNum(var_y), (int)ParseNum(var_radius), Color.FromArgb((int)ParseNum(var_color)), true);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_drawpointer");
			return "";
		}
	}
			
	private string _readinifile() {
		string cp = "";
		string lmars = "";
		string bmars = "";
		try {
			((String[,])var_site)[1, 0] = ("Beagle 2 Site");
			((String[,])var_site)[1, 1] = ("269.5");
			((String[,])var_site)[1, 2] = ("11.6");
			((String[,])var_site)[2, 0] = ("Spirit Site");
			((String[,])var_site)[2, 1] = ("184.5215");
			((String[,])var_site)[2, 2] = ((-14.7542)).ToString(cul);
			((String[,])var_site)[3, 0] = ("Opportunity Site");
			((String[,])var_site)[3, 1] = ("5.5258");
			((String[,])var_site)[3, 2] = ((-1.9483)).ToString(cul);
			((String[,])var_site)[4, 0] = ("Mars Pathfinder Site");
			((String[,])var_site)[4, 1] = ("33.2528");
			((String[,])var_site)[4, 2] = ("19.4724");
			((String[,])var_site)[5, 0] = ("Mars Polar Lander Site");
			((String[,])var_site)[5, 1] = ("195.3");
			((String[,])var_site)[5, 2] = ((-76.1)).ToString(cul);
			((String[,])var_site)[6, 0] = ("Phoenix Site");
			((String[,])var_site)[6, 1] = ("125.752");
			((String[,])var_site)[6, 2] = ("68.21878");
			((String[,])var_site)[7, 0] = ("Viking 1 Site");
			((String[,])var_site)[7, 1] = ("47.9507");
			((String[,])var_site)[7, 2] = ("22.6969");
			((String[,])var_site)[8, 0] = ("Viking 2 Site");
			((String[,])var_site)[8, 1] = ("225.719");
			((String[,])var_site)[8, 2] = ("48.2688");
			((String[,])var_site)[9, 0] = ("Airy Crater");
			((String[,])var_site)[9, 1] = ("0");
			((String[,])var_site)[9, 2] = ((-5.2)).ToString(cul);
			((String[,])var_site)[10, 0] = ("Albor Tholus");
			((String[,])var_site)[10, 1] = ("209.6");
			((String[,])var_site)[10, 2] = ("19");
			((String[,])var_site)[11, 0] = ("Apollinaris Patera");
			((String[,])var_site)[11, 1] = ("185.6");
			((String[,])var_site)[11, 2] = ((-8.6)).ToString(cul);
			((String[,])var_site)[12, 0] = ("Argyre Planitia");
			((String[,])var_site)[12, 1] = ("4");
			((String[,])var_site)[12, 2] = ((-50)).ToString(cul);
			((String[,])var_site)[13, 0] = ("Arsia mons");
			((String[,])var_site)[13, 1] = ("121.1");
			((String[,])var_site)[13, 2] = ((-8.4)).ToString(cul);
			((String[,])var_site)[14, 0] = ("Ascrareus Mons");
			((String[,])var_site)[14, 1] = ("104.5");
			((String[,])var_site)[14, 2] = ("11.9");
			((String[,])var_site)[15, 0] = ("Cassini Crater");
			((String[,])var_site)[15, 1] = ("328.2");
			((String[,])var_site)[15, 2] = ("23.8");
			((String[,])var_site)[16, 0] = ("Cydonia Mensae");
			((String[,])var_site)[16, 1] = ("13");
			((String[,])var_site)[16, 2] = ("34");
			((String[,])var_site)[17, 0] = ("Elysium Mons");
			((String[,])var_site)[17, 1] = ("213.1");
			((String[,])var_site)[17, 2] = ("25");
			((String[,])var_site)[18, 0] = ("Hellas Planitia");
			((String[,])var_site)[18, 1] = ("290");
			((String[,])var_site)[18, 2] = ((-43)).ToString(cul);
			((String[,])var_site)[19, 0] = ("Huygens Crater");
			((String[,])var_site)[19, 1] = ("304.6");
			((String[,])var_site)[19, 2] = ((-14.3)).ToString(cul);
			((String[,])var_site)[20, 0] = ("Isidis Planitia");
			((String[,])var_site)[20, 1] = ("273");
			((String[,])var_site)[20, 2] = ("13");
			((String[,])var_site)[21, 0] = ("Kepler Crater");
			((String[,])var_site)[21, 1] = ("219.1");
			((String[,])var_site)[21, 2] = ((-47.1)).ToString(cul);
			((String[,])var_site)[22, 0] = ("Lomonosov Crater");
			((String[,])var_site)[22, 1] = ("9.2");
			((String[,])var_site)[22, 2] = ("65.2");
			((String[,])var_site)[23, 0] = ("Lowel Crater");
			((String[,])var_site)[23, 1] = ("81.4");
			((String[,])var_site)[23, 2] = ((-52.3)).ToString(cul);
			((String[,])var_site)[24, 0] = ("Lyot Crater");
			((String[,])var_site)[24, 1] = ("330.7");
			((String[,])var_site)[24, 2] = ("50.8");
			((String[,])var_site)[25, 0] = ("Milankovic Crater");
			((String[,])var_site)[25, 1] = ("146.7");
			((String[,])var_site)[25, 2] = ("54.7");
			((String[,])var_site)[26, 0] = ("Newton Crater");
			((String[,])var_site)[26, 1] = ("158.1");
			((String[,])var_site)[26, 2] = ((-40.8)).ToString(cul);
			((String[,])var_site)[27, 0] = ("Noctis Labyrinthus");
			((String[,])var_site)[27, 1] = ("102.2");
			((String[,])var_site)[27, 2] = ((-7)).ToString(cul);
			((String[,])var_site)[28, 0] = ("Olympus Mons");
			((String[,])var_site)[28, 1] = ("134");
			((String[,])var_site)[28, 2] = ("18.6");
			((String[,])var_site)[29, 0] = ("Ophir Planum");
			((String[,])var_site)[29, 1] = ("57.5");
			((String[,])var_site)[29, 2] = ((-8.8)).ToString(cul);
			((String[,])var_site)[30, 0] = ("Pavonis Mons");
			((String[,])var_site)[30, 1] = ("113.4");
			((String[,])var_site)[30, 2] = ("0.8");
			((String[,])var_site)[31, 0] = ("Solis Planum");
			((String[,])var_site)[31, 1] = ("86.5");
			((String[,])var_site)[31, 2] = ((-25.5)).ToString(cul);
			((String[,])var_site)[32, 0] = ("Syrtis Major");
			((String[,])var_site)[32, 1] = ("290.5");
			((String[,])var_site)[32, 2] = ("8.5");
			((String[,])var_site)[33, 0] = ("Valles Marineris");
			((String[,])var_site)[33, 1] = ("59.2");
			((String[,])var_site)[33, 2] = ((-13.9)).ToString(cul);
			((String[,])var_site)[34, 0] = ("The Face");
			((String[,])var_site)[34, 1] = ("9.6");
			((String[,])var_site)[34, 2] = ("40.8");
			// Site names 1 to 34 go after "Manual input", which is item 0 from initialize, so a
			// combo index is also the var_site row.
			cp = ("1");
			double limit = 34;
			double step = double.Parse(cp, cul);
			for (; step <= limit; ) {
				_cmbmars.Items.Add(((String)((((String[,])var_site)[int.Parse(cp, cul), 0])).ToString(cul)));
				cp = (step += 1).ToString(cul);
			}
			// When the file exists, the first seven lines go to the fields and locals in save
			// order. A missing line reads as "@eof@".
			if (File.Exists(Path.Combine(b4pdir, "tenmon.ini"))) {
				htStreams.Add("c1", new CStreamReader(Path.Combine(b4pdir, "tenmon.ini"), Encoding.UTF8));
				var_gl = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				var_zt = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				var_dst = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				var_gb = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				lmars = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				bmars = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				var_mzt = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				// The site index is restored before var_at and the Earth fields. Setting it raises the
				// selection-changed event, which writes the Mars fields from the site row, or zeroes
				// them for "Manual input"; there the saved Mars coordinates are put back after it.
				_cmbmars.SelectedIndex = (int)double.Parse((((StreamReader)htStreams[("c1")]).ReadLine()), cul);
				if (_cmbmars.SelectedIndex == 0) {
					var_lmars = lmars;
					var_bmars = bmars;
					_txtlonmars.Text = var_lmars;
					_txtlatmars.Text = var_bmars;
					_getmarstimezone();
				}
				// The ninth line is the time scale; the padding lines after it are not read.
				var_at = (((StreamReader)htStreams[("c1")]).ReadLine() ?? "@eof@");
				if (htStreams.Contains("c1")) {
					((IStream)htStreams[("c1")]).Close();
					htStreams.Remove("c1");
					GC.Collect();
				}
			} else {
				var_gl = ("0");
				var_gb = ("0");
				var_dst = ("0");
				// Without a file: zero coordinates, DST 0, and the device's current UTC offset
				// from _gettimezone.
				var_zt = (_gettimezone()).ToString(cul);
				var_lmars = ("0");
				var_bmars = ("0");
				var_mzt = ("0");
				_cmbmars.SelectedIndex = 0;
				var_at = ("0");
			}
			// The title comes from var_ti by var_at. The settings controls are then filled from
			// the fields, so the form shows the values in use.
			_frmmain.Text = ((((String[])var_ti)[(int)ParseNum(var_at)])) == null ? "" : (((String[])var_ti)[(int)ParseNum(var_at)]).ToString();
			_txtlon.Text = var_gl;
			_txtlat.Text = var_gb;
			_txtzt.Text = var_zt;
			// _numdst.Maximum is 1, so DST is held as 0 or 1 hour.
			_numdst.Value = (int)ParseNum(var_dst);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_readinifile");
			return "";
		}
	}
			
	private string _mnuminimize_click() {
		try {
			_hard.ShowTodayScreen();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnuminimize_click");
			return "";
		}
	}
			
	private string _cmbmars_selectionchanged(string var_index, string var_value) {
		try {
			// Index "0", or "" through CompareEqual, is Manual input, and the Mars coordinates
			// reset to 0. Other indexes read longitude and latitude from that var_site row.
			if (CompareEqual(var_index, "0")) {
				var_lmars = ("0");
				var_bmars = ("0");
			} else {
				var_lmars = (("" + (((String[,])var_site)[int.Parse(var_index, cul), 1])).ToString(cul));
				var_bmars = (("" + (((String[,])var_site)[int.Parse(var_index, cul), 2])).ToString(cul));
			}
			_txtlonmars.Text = var_lmars;
			_txtlatmars.Text = var_bmars;
			// The Mars zone follows the new longitude, after the text boxes show the site values.
			_getmarstimezone();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_cmbmars_selectionchanged");
			return "";
		}
	}
			
	private string _marsmtctime() {
		try {
			// Uses the same sol date as the other Mars methods. MTC takes the fraction of the sol
			// unchanged, with no longitude or zone.
			var_msd = (((DateTime.Now.Ticks)-ParseNum(var_dm)) / 8.64E+11 * 0.97324429671416083 + 44795.9998).ToString(cul);
			return ((ParseNum(var_msd) - Math.Floor(ParseNum(var_msd))) * 24 * 3.6E+10).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_marsmtctime");
			return "";
		}
	}
			
	private string _mnulocal_click() {
		try {
			var_at = "0";
			_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnulocal_click");
			return "";
		}
	}
			
	private string _imgbutttomorrow_click() {
		try {
			_daylength("1");
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_imgbutttomorrow_click");
			return "";
		}
	}
			
	private string _hk_hardkeypressed() {
		try {
			bool found = false;
			// Key codes are compared as strings. Down minimizes; Enter steps var_at through 0 to
			// 6, wrapping 6 to 0, and redraws at once instead of waiting for the next tick. Other
			// keys do nothing.
			string ct = _hk.KeyPressed.ToString(cul);
			while (true) {
				if (ct == _hk.KeyDown.ToString(cul)) {
					_mnuminimize_click();
					found = true;
				} else if (ct == _hk.KeyEnter.ToString(cul)) {
					var_at = ((ParseNum(var_at) + 1) % 7).ToString(cul);
					_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
					_timer1_tick();
					found = true;
				}
				if (found || ct != "") break;
				ct = ("0");
			}
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_hk_hardkeypressed");
			return "";
		}
	}
			
	private string _sidereal() {
		string centuries = "";
		string jd0 = "";
		
		try {
			// UT in degrees (15 per hour), counted from 0h UT of the local date, so it can be
			// negative. For example, 03:00 local in zone 9 gives (3 − 9) × 15 = -90°.
			var_ut = (((DateTime.Now.Hour - (ParseNum(var_zt) + ParseNum(var_dst))) + DateTime.Now.Minute/60d + DateTime.Now.Second/3600d) * 15).ToString(cul);
			// Same Julian day formula as _timer2_tick, refreshed on each call here.
			var_jd = ((DateTime.Now.Ticks) / 8.64E+11 + 1721425.5 - (ParseNum(var_zt) + ParseNum(var_dst)) / 24).ToString(cul);
			// JD of 0h UT of the local date, from which var_ut is measured. Julian days begin at
			// noon, so midnight values end in .5. For example, 2451545.3 → floor(2451544.8) + 0.5
			// = 2451544.5.
			jd0 = (Math.Floor((ParseNum(var_jd) + (ParseNum(var_zt) + ParseNum(var_dst)) / 24 - 0.5)) + 0.5).ToString(cul);
			centuries = ((ParseNum(jd0) - 2451545) / 36525).ToString(cul);
			// Sidereal angle at jd0 in degrees, as a cubic in centuries.
			var_sl = ((100.46061837 + 36000.770053608*ParseNum(centuries) + 0.000387933*(ParseNum(centuries)*ParseNum(centuries)) - (ParseNum(centuries)*ParseNum(centuries)*ParseNum(centuries))/38710000)).ToString(cul);
			// Adds UT scaled by the sidereal rate 1.00273790935 and the east longitude, then wraps
			// the result to 0..360.
			var_sl = _ang((ParseNum(var_sl) + ParseNum(var_ut) * 1.00273790935 + ParseNum(var_gl)).ToString(cul));
			// Degrees / 15 gives hours, and hours × 3.6E+10 gives ticks.
			return (ParseNum(var_sl) / 15 * 3.6E+10).ToString(cul);
		} catch(Exception ex) {
			ShowError(ex, "_sidereal");
			return "";
		}
	}
			
	private string _moonlongitude() {
		string centuries = "";
		string ml = "";
		
		try {
			centuries = ((ParseNum(var_jd) - 2451545 + 0.00074074) / 36525).ToString(cul);
			// Mean lunar longitude in degrees, followed by eight periodic terms.
			ml = (218.31660000000002 + 481267.8811 * ParseNum(centuries) - 0.0015*ParseNum(centuries)*ParseNum(centuries)).ToString(cul);
			ml = (ParseNum(ml) + 6.2888 * Math.Cos((477198.86799999996 * ParseNum(centuries) + 44.963)/ParseNum(var_rad))).ToString(cul);
			ml = (ParseNum(ml) + 1.2739999999999999 * Math.Cos((413335.35000000003 * ParseNum(centuries) + 10.74)/ParseNum(var_rad))).ToString(cul);
			ml = (ParseNum(ml) + 0.6583 * Math.Cos((890534.22000000009 * ParseNum(centuries) + 145.7)/ParseNum(var_rad))).ToString(cul);
			ml = (ParseNum(ml) + 0.2136 * Math.Cos((954397.74000000011 * ParseNum(centuries) + 179.93)/ParseNum(var_rad))).ToString(cul);
			ml = (ParseNum(ml) + 0.1851 * Math.Cos((35999.05 * ParseNum(centuries) + 87.53)/ParseNum(var_rad))).ToString(cul);
			ml = (ParseNum(ml) + 0.1144 * Math.Cos((966404 * ParseNum(centuries) + 276.5)/ParseNum(var_rad))).ToString(cul);
			ml = (ParseNum(ml) + 0.0588 * Math.Cos((63863.5 * ParseNum(centuries) + 124.2)/ParseNum(var_rad))).ToString(cul);
			ml = (ParseNum(ml) + 0.0571 * Math.Cos((377336.30000000005 * ParseNum(centuries) + 13.2)/ParseNum(var_rad))).ToString(cul);
			// Lunar longitude in radians, reduced to 0..2π.
			ml = _pai((ParseNum(ml) / ParseNum(var_rad)).ToString(cul));
			// Elongation of the Moon from the Sun, in 0..2π. var_l_sun must be current, which
			// _timer2_tick ensures by calling _sunlongitude first.
			var_mage = _pai((ParseNum(ml) - ParseNum(var_l_sun) / ParseNum(var_rad)).ToString(cul));
			// Dividing by the mean elongation rate of 0.21276871 rad per day gives the age in
			// days; 2π / 0.21276871 ≈ 29.53.
			var_mage = (ParseNum(var_mage) / 0.21276871038558).ToString(cul);
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_moonlongitude");
			return "";
		}
	}
			
	private string _mnusidereal_click() {
		try {
			var_at = "2";
			_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnusidereal_click");
			return "";
		}
	}
			
	private string _imgbutttoday_click() {
		try {
			_daylength("0");
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_imgbutttoday_click");
			return "";
		}
	}
			
	private string _mnumarslmzt_click() {
		try {
			var_at = "4";
			_frmmain.Text = ((((String[])var_ti)[int.Parse(var_at, cul)])) == null ? "" : (((String[])var_ti)[int.Parse(var_at, cul)]).ToString();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnumarslmzt_click");
			return "";
		}
	}
			
	private string _getmarstimezone() {
		try {
			// Zones are whole hours. For example, longitude 184.5 gives floor(183/15) = 12, 5.5
			// gives floor(24.13) − 24 = 0, and 180 gives 12 − 24 = -12. Longitudes from 0 to 360
			// land in -12..12.
			if (ParseNum(var_lmars) > 180) {
				var_mzt = (Math.Floor(((367.5 - ParseNum(var_lmars)) / 15))).ToString(cul);
			} else {
				var_mzt = (Math.Floor(((367.5 - ParseNum(var_lmars)) / 15)) - 24).ToString(cul);
			}
			_txtztmars.Text = var_mzt;
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_getmarstimezone");
			return "";
		}
	}
			
	private string _mnusettings_click() {
		try {
			_frmsetting.show();
			return "";
		} catch(Exception ex) {
			ShowError(ex, "_mnusettings_click");
			return "";
		}
	}
  
	/// <summary>
	/// Registers each sub under its name, as del0, del1 or del2 by its number of string parameters,
	/// then builds the forms and controls. Hashtable.Add throws on a duplicate key, so names must
	/// be unique in htSubs and htControls and this runs once per instance.
	/// </summary>
	private void initialize() {
		htSubs.Add("_mnusettings_click", new del0(_mnusettings_click));
		htSubs.Add("_getmarstimezone", new del0(_getmarstimezone));
		htSubs.Add("_mnumarslmzt_click", new del0(_mnumarslmzt_click));
		htSubs.Add("_imgbutttoday_click", new del0(_imgbutttoday_click));
		htSubs.Add("_mnusidereal_click", new del0(_mnusidereal_click));
		htSubs.Add("_moonlongitude", new del0(_moonlongitude));
		htSubs.Add("_sidereal", new del0(_sidereal));
		htSubs.Add("_hk_hardkeypressed", new del0(_hk_hardkeypressed));
		htSubs.Add("_imgbutttomorrow_click", new del0(_imgbutttomorrow_click));
		htSubs.Add("_mnulocal_click", new del0(_mnulocal_click));
		htSubs.Add("_marsmtctime", new del0(_marsmtctime));
		htSubs.Add("_cmbmars_selectionchanged", new del2(_cmbmars_selectionchanged));
		htSubs.Add("_mnuminimize_click", new del0(_mnuminimize_click));
		htSubs.Add("_readinifile", new del0(_readinifile));
		htSubs.Add("_mnumarsmtc_click", new del0(_mnumarsmtc_click));
		htSubs.Add("_mnuhourangle_click", new del0(_mnuhourangle_click));
		htSubs.Add("_timer1_tick", new del0(_timer1_tick));
		htSubs.Add("_imgbuttyesterday_click", new del0(_imgbuttyesterday_click));
		htSubs.Add("_seasonallongitude", new del0(_seasonallongitude));
		htSubs.Add("_mnubacklight_click", new del0(_mnubacklight_click));
		htSubs.Add("_mnuupdate_click", new del0(_mnuupdate_click));
		htSubs.Add("_ang", new del1(_ang));
		htSubs.Add("_frmsetting_close", new del0(_frmsetting_close));
		htSubs.Add("_mnuuniversal_click", new del0(_mnuuniversal_click));
		htSubs.Add("_atnq", new del2(_atnq));
		htSubs.Add("_timer2_tick", new del0(_timer2_tick));
		htSubs.Add("_ni_click", new del0(_ni_click));
		htSubs.Add("_sunlongitude", new del0(_sunlongitude));
		htSubs.Add("_frmmain_close", new del0(_frmmain_close));
		htSubs.Add("_changetovga", new del0(_changetovga));
		htSubs.Add("_gettimezone", new del0(_gettimezone));
		htSubs.Add("_mnuriseset_click", new del0(_mnuriseset_click));
		htSubs.Add("_saveinifile", new del0(_saveinifile));
		htSubs.Add("_hourangle", new del0(_hourangle));
		htSubs.Add("_daylength", new del1(_daylength));
		htSubs.Add("_marslmztime", new del0(_marslmztime));
		htSubs.Add("_hrs", new del1(_hrs));
		htSubs.Add("_mnumarslmst_click", new del0(_mnumarslmst_click));
		htSubs.Add("_ecliptic2equator", new del2(_ecliptic2equator));
		htSubs.Add("_app_start", new del0(_app_start));
		htSubs.Add("_mnuabout_click", new del0(_mnuabout_click));
		htSubs.Add("_marslmstime", new del0(_marslmstime));
		htSubs.Add("_pai", new del1(_pai));
		htSubs.Add("_globals", new del0(_globals));
		// The rise/set form, with a black background; its labels and day buttons follow.
		_frmriseset = new CEnhancedForm(this);
		_frmriseset.name = ("_frmriseset");
		_frmriseset.Text = ("Rise and Set");
		_frmriseset.BackColor = Color.FromArgb(-16777216);
		// Paints the form's graphics with its background colour before anything else is drawn.
		_frmriseset.graphics.FillRectangle(new SolidBrush(_frmriseset.BackColor), 0, 0, _frmriseset.Width, _frmriseset.Height);
		_frmriseset.AddEvents();
		htControls.Add("_frmriseset", _frmriseset);
		// Layout values are in 240-pixel units (the 1* factor); _changetovga doubles them later on
		// wider screens.
		_imgbuttdate = new CEnhancedImageButton(this);
		_imgbuttdate.name = ("_imgbuttdate");
		_imgbuttdate.Left = 1*(0);
		_imgbuttdate.Top = 1*(248);
		_imgbuttdate.Width = 1*(240);
		_imgbuttdate.Height = 1*(20);
		_imgbuttdate.Text = ("Date");
		_imgbuttdate.BackColor = Color.FromArgb(-2830136);
		_imgbuttdate.ForeColor = Color.FromArgb(-1);
		_imgbuttdate.imageMode = ("cStretchImage");
		_imgbuttdate.Transparent = bool.Parse("false");
		// Disabled image buttons serve as read-only labels. Among the image buttons, only
		// Yesterday, Today and Tomorrow are enabled.
		_imgbuttdate.Enabled = bool.Parse("false");
		_imgbuttdate.Visible = bool.Parse("true");
		_imgbuttdate.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbuttdate.Font = new Font(_imgbuttdate.Font.Name, 1*(8), _imgbuttdate.Font.Style);
		_imgbuttdate.AddEvents();
		_frmriseset.Controls.Add(_imgbuttdate);
		htControls.Add("_imgbuttdate", _imgbuttdate);
		_imgbutttomorrow = new CEnhancedImageButton(this);
		_imgbutttomorrow.name = ("_imgbutttomorrow");
		_imgbutttomorrow.Left = 1*(160);
		_imgbutttomorrow.Top = 1*(230);
		_imgbutttomorrow.Width = 1*(80);
		_imgbutttomorrow.Height = 1*(20);
		_imgbutttomorrow.Text = ("Tomorrow");
		_imgbutttomorrow.BackColor = Color.FromArgb(-2830136);
		_imgbutttomorrow.ForeColor = Color.FromArgb(-1);
		_imgbutttomorrow.imageMode = ("cStretchImage");
		_imgbutttomorrow.Transparent = bool.Parse("false");
		_imgbutttomorrow.Enabled = bool.Parse("true");
		_imgbutttomorrow.Visible = bool.Parse("true");
		_imgbutttomorrow.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbutttomorrow.Font = new Font(_imgbutttomorrow.Font.Name, 1*(8), _imgbutttomorrow.Font.Style);
		_imgbutttomorrow.AddEvents();
		_frmriseset.Controls.Add(_imgbutttomorrow);
		htControls.Add("_imgbutttomorrow", _imgbutttomorrow);
		_imgbutttoday = new CEnhancedImageButton(this);
		_imgbutttoday.name = ("_imgbutttoday");
		_imgbutttoday.Left = 1*(80);
		_imgbutttoday.Top = 1*(230);
		_imgbutttoday.Width = 1*(80);
		_imgbutttoday.Height = 1*(20);
		_imgbutttoday.Text = ("Today");
		_imgbutttoday.BackColor = Color.FromArgb(-2830136);
		_imgbutttoday.ForeColor = Color.FromArgb(-1);
		_imgbutttoday.imageMode = ("cStretchImage");
		_imgbutttoday.Transparent = bool.Parse("false");
		_imgbutttoday.Enabled = bool.Parse("true");
		_imgbutttoday.Visible = bool.Parse("true");
		_imgbutttoday.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbutttoday.Font = new Font(_imgbutttoday.Font.Name, 1*(8), _imgbutttoday.Font.Style);
		_imgbutttoday.AddEvents();
		_frmriseset.Controls.Add(_imgbutttoday);
		htControls.Add("_imgbutttoday", _imgbutttoday);
		_imgbuttyesterday = new CEnhancedImageButton(this);
		_imgbuttyesterday.name = ("_imgbuttyesterday");
		_imgbuttyesterday.Left = 1*(0);
		_imgbuttyesterday.Top = 1*(230);
		_imgbuttyesterday.Width = 1*(80);
		_imgbuttyesterday.Height = 1*(20);
		_imgbuttyesterday.Text = ("Yesterday");
		_imgbuttyesterday.BackColor = Color.FromArgb(-2830136);
		_imgbuttyesterday.ForeColor = Color.FromArgb(-1);
		_imgbuttyesterday.imageMode = ("cStretchImage");
		_imgbuttyesterday.Transparent = bool.Parse("false");
		_imgbuttyesterday.Enabled = bool.Parse("true");
		_imgbuttyesterday.Visible = bool.Parse("true");
		_imgbuttyesterday.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbuttyesterday.Font = new Font(_imgbuttyesterday.Font.Name, 1*(8), _imgbuttyesterday.Font.Style);
		_imgbuttyesterday.AddEvents();
		_frmriseset.Controls.Add(_imgbuttyesterday);
		htControls.Add("_imgbuttyesterday", _imgbuttyesterday);
		_imgbuttday = new CEnhancedImageButton(this);
		_imgbuttday.name = ("_imgbuttday");
		_imgbuttday.Left = 1*(0);
		_imgbuttday.Top = 1*(0);
		_imgbuttday.Width = 1*(240);
		_imgbuttday.Height = 1*(30);
		_imgbuttday.Text = ("00:00");
		_imgbuttday.BackColor = Color.FromArgb(-2830136);
		_imgbuttday.ForeColor = Color.FromArgb(-1);
		_imgbuttday.imageMode = ("cStretchImage");
		_imgbuttday.Transparent = bool.Parse("false");
		_imgbuttday.Enabled = bool.Parse("false");
		_imgbuttday.Visible = bool.Parse("true");
		_imgbuttday.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbuttday.Font = new Font(_imgbuttday.Font.Name, 1*(12), _imgbuttday.Font.Style);
		_imgbuttday.AddEvents();
		_frmriseset.Controls.Add(_imgbuttday);
		htControls.Add("_imgbuttday", _imgbuttday);
		_imgbuttset = new CEnhancedImageButton(this);
		_imgbuttset.name = ("_imgbuttset");
		_imgbuttset.Left = 1*(160);
		_imgbuttset.Top = 1*(200);
		_imgbuttset.Width = 1*(80);
		_imgbuttset.Height = 1*(30);
		_imgbuttset.Text = ("00:00");
		_imgbuttset.BackColor = Color.FromArgb(-2830136);
		_imgbuttset.ForeColor = Color.FromArgb(-1);
		_imgbuttset.imageMode = ("cStretchImage");
		_imgbuttset.Transparent = bool.Parse("false");
		_imgbuttset.Enabled = bool.Parse("false");
		_imgbuttset.Visible = bool.Parse("true");
		_imgbuttset.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbuttset.Font = new Font(_imgbuttset.Font.Name, 1*(11), _imgbuttset.Font.Style);
		_imgbuttset.AddEvents();
		_frmriseset.Controls.Add(_imgbuttset);
		htControls.Add("_imgbuttset", _imgbuttset);
		_imgbutttransit = new CEnhancedImageButton(this);
		_imgbutttransit.name = ("_imgbutttransit");
		_imgbutttransit.Left = 1*(80);
		_imgbutttransit.Top = 1*(200);
		_imgbutttransit.Width = 1*(80);
		_imgbutttransit.Height = 1*(30);
		_imgbutttransit.Text = ("00:00");
		_imgbutttransit.BackColor = Color.FromArgb(-2830136);
		_imgbutttransit.ForeColor = Color.FromArgb(-1);
		_imgbutttransit.imageMode = ("cStretchImage");
		_imgbutttransit.Transparent = bool.Parse("false");
		_imgbutttransit.Enabled = bool.Parse("false");
		_imgbutttransit.Visible = bool.Parse("true");
		_imgbutttransit.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbutttransit.Font = new Font(_imgbutttransit.Font.Name, 1*(11), _imgbutttransit.Font.Style);
		_imgbutttransit.AddEvents();
		_frmriseset.Controls.Add(_imgbutttransit);
		htControls.Add("_imgbutttransit", _imgbutttransit);
		_imgbuttrise = new CEnhancedImageButton(this);
		_imgbuttrise.name = ("_imgbuttrise");
		_imgbuttrise.Left = 1*(0);
		_imgbuttrise.Top = 1*(200);
		_imgbuttrise.Width = 1*(80);
		_imgbuttrise.Height = 1*(30);
		_imgbuttrise.Text = ("00:00");
		_imgbuttrise.BackColor = Color.FromArgb(-2830136);
		_imgbuttrise.ForeColor = Color.FromArgb(-1);
		_imgbuttrise.imageMode = ("cStretchImage");
		_imgbuttrise.Transparent = bool.Parse("false");
		_imgbuttrise.Enabled = bool.Parse("false");
		_imgbuttrise.Visible = bool.Parse("true");
		_imgbuttrise.MyBitmap = Other.GetBitmapFromResource("b4p.bar.gif");
		_imgbuttrise.Font = new Font(_imgbuttrise.Font.Name, 1*(11), _imgbuttrise.Font.Style);
		_imgbuttrise.AddEvents();
		_frmriseset.Controls.Add(_imgbuttrise);
		htControls.Add("_imgbuttrise", _imgbuttrise);
		// The main clock form; _timer1_tick draws on its graphics every second.
		_frmmain = new CEnhancedForm(this);
		_frmmain.name = ("_frmmain");
		_frmmain.Text = ("Local Time");
		_frmmain.BackColor = Color.FromArgb(-2302756);
		_frmmain.graphics.FillRectangle(new SolidBrush(_frmmain.BackColor), 0, 0, _frmmain.Width, _frmmain.Height);
		_frmmain.AddEvents();
		htControls.Add("_frmmain", _frmmain);
		// Indexes 0 to 30 are moon-phase images by age in days, and index 31 is the Mars picture
		// for the Mars time scales.
		_ilmoon = new ArrayList();
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\0.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\1.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\2.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\3.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\4.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\5.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\6.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\7.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\8.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\9.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\10.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\11.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\12.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\13.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\14.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\15.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\16.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\17.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\18.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\19.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\20.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\21.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\22.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\23.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\24.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\25.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\26.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\27.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\28.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\29.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.moon\\30.gif"));
		_ilmoon.Add(Other.GetBitmapFromResource("b4p.mars0.jpg"));
		htControls.Add("_ilmoon", _ilmoon);
		// Slow 30-second timer, created disabled; _app_start enables it after the settings are
		// read.
		_timer2 = new CEnhancedTimer(this);
		_timer2.name = ("_timer2");
		_timer2.Enabled = bool.Parse("false");
		_timer2.Interval = 30000;
		_timer2.AddEvents();
		htControls.Add("_timer2", _timer2);
		// Indexes 0 and 1 are the clock faces for var_fg 1 and 2, and index 2 is the rise/set
		// background.
		_imagelist = new ArrayList();
		_imagelist.Add(Other.GetBitmapFromResource("b4p.astroclockQVGA.gif"));
		_imagelist.Add(Other.GetBitmapFromResource("b4p.astroclockVGA.gif"));
		_imagelist.Add(Other.GetBitmapFromResource("b4p.riseset.jpg"));
		htControls.Add("_imagelist", _imagelist);
		_imgbuttclock = new CEnhancedImageButton(this);
		_imgbuttclock.name = ("_imgbuttclock");
		_imgbuttclock.Left = 1*(0);
		_imgbuttclock.Top = 1*(235);
		_imgbuttclock.Width = 1*(240);
		_imgbuttclock.Height = 1*(30);
		_imgbuttclock.Text = ("00:00:00");
		_imgbuttclock.BackColor = Color.FromArgb(-2830136);
		_imgbuttclock.ForeColor = Color.FromArgb(-32768);
		_imgbuttclock.imageMode = ("cCenterImage");
		_imgbuttclock.Transparent = bool.Parse("true");
		_imgbuttclock.Enabled = bool.Parse("false");
		_imgbuttclock.Visible = bool.Parse("true");
		_imgbuttclock.Font = new Font(_imgbuttclock.Font.Name, 1*(22), _imgbuttclock.Font.Style);
		_imgbuttclock.AddEvents();
		_frmmain.Controls.Add(_imgbuttclock);
		htControls.Add("_imgbuttclock", _imgbuttclock);
		// One-second timer, also disabled until _app_start enables it.
		_timer1 = new CEnhancedTimer(this);
		_timer1.name = ("_timer1");
		_timer1.Enabled = bool.Parse("false");
		_timer1.Interval = 1000;
		_timer1.AddEvents();
		htControls.Add("_timer1", _timer1);
		// Each menu attaches to the parent named in AddToObject, so each parent (_frmmain,
		// _mnufile, _mnutime) is created before its items.
		_mnufile = new CEnhancedMenu(this);
		_mnufile.name = ("_mnufile");
		_mnufile.Text = ("Program");
		_mnufile.Enabled = bool.Parse("true");
		_mnufile.Checked = bool.Parse("false");
		_mnufile.AddToObject(("_frmmain"));
		_mnufile.AddEvents();
		htControls.Add("_mnufile", _mnufile);
		_mnuabout = new CEnhancedMenu(this);
		_mnuabout.name = ("_mnuabout");
		_mnuabout.Text = ("About");
		_mnuabout.Enabled = bool.Parse("true");
		_mnuabout.Checked = bool.Parse("false");
		_mnuabout.AddToObject(("_mnufile"));
		_mnuabout.AddEvents();
		htControls.Add("_mnuabout", _mnuabout);
		_mnuupdate = new CEnhancedMenu(this);
		_mnuupdate.name = ("_mnuupdate");
		_mnuupdate.Text = ("Download CAB");
		_mnuupdate.Enabled = bool.Parse("true");
		_mnuupdate.Checked = bool.Parse("false");
		_mnuupdate.AddToObject(("_mnufile"));
		_mnuupdate.AddEvents();
		htControls.Add("_mnuupdate", _mnuupdate);
		_mnusettings = new CEnhancedMenu(this);
		_mnusettings.name = ("_mnusettings");
		_mnusettings.Text = ("Settings");
		_mnusettings.Enabled = bool.Parse("true");
		_mnusettings.Checked = bool.Parse("false");
		_mnusettings.AddToObject(("_mnufile"));
		_mnusettings.AddEvents();
		htControls.Add("_mnusettings", _mnusettings);
		_mnubacklight = new CEnhancedMenu(this);
		_mnubacklight.name = ("_mnubacklight");
		_mnubacklight.Text = ("Force Backlight ON");
		_mnubacklight.Enabled = bool.Parse("true");
		_mnubacklight.Checked = bool.Parse("false");
		_mnubacklight.AddToObject(("_mnufile"));
		_mnubacklight.AddEvents();
		htControls.Add("_mnubacklight", _mnubacklight);
		_mnuminimize = new CEnhancedMenu(this);
		_mnuminimize.name = ("_mnuminimize");
		_mnuminimize.Text = ("Minimize");
		_mnuminimize.Enabled = bool.Parse("true");
		_mnuminimize.Checked = bool.Parse("false");
		_mnuminimize.AddToObject(("_mnufile"));
		_mnuminimize.AddEvents();
		htControls.Add("_mnuminimize", _mnuminimize);
		_mnutime = new CEnhancedMenu(this);
		_mnutime.name = ("_mnutime");
		_mnutime.Text = ("Time");
		_mnutime.Enabled = bool.Parse("true");
		_mnutime.Checked = bool.Parse("false");
		_mnutime.AddToObject(("_frmmain"));
		_mnutime.AddEvents();
		htControls.Add("_mnutime", _mnutime);
		_mnulocal = new CEnhancedMenu(this);
		_mnulocal.name = ("_mnulocal");
		_mnulocal.Text = ("Local Time");
		_mnulocal.Enabled = bool.Parse("true");
		_mnulocal.Checked = bool.Parse("false");
		_mnulocal.AddToObject(("_mnutime"));
		_mnulocal.AddEvents();
		htControls.Add("_mnulocal", _mnulocal);
		_mnuuniversal = new CEnhancedMenu(this);
		_mnuuniversal.name = ("_mnuuniversal");
		_mnuuniversal.Text = ("Universal Time");
		_mnuuniversal.Enabled = bool.Parse("true");
		_mnuuniversal.Checked = bool.Parse("false");
		_mnuuniversal.AddToObject(("_mnutime"));
		_mnuuniversal.AddEvents();
		htControls.Add("_mnuuniversal", _mnuuniversal);
		_mnusidereal = new CEnhancedMenu(this);
		_mnusidereal.name = ("_mnusidereal");
		_mnusidereal.Text = ("Local Sidereal Time");
		_mnusidereal.Enabled = bool.Parse("true");
		_mnusidereal.Checked = bool.Parse("false");
		_mnusidereal.AddToObject(("_mnutime"));
		_mnusidereal.AddEvents();
		htControls.Add("_mnusidereal", _mnusidereal);
		_mnuhourangle = new CEnhancedMenu(this);
		_mnuhourangle.name = ("_mnuhourangle");
		_mnuhourangle.Text = ("Sun Hour Angle");
		_mnuhourangle.Enabled = bool.Parse("true");
		_mnuhourangle.Checked = bool.Parse("false");
		_mnuhourangle.AddToObject(("_mnutime"));
		_mnuhourangle.AddEvents();
		htControls.Add("_mnuhourangle", _mnuhourangle);
		_mnuriseset = new CEnhancedMenu(this);
		_mnuriseset.name = ("_mnuriseset");
		_mnuriseset.Text = ("Sun Rise && Set");
		_mnuriseset.Enabled = bool.Parse("true");
		_mnuriseset.Checked = bool.Parse("false");
		_mnuriseset.AddToObject(("_mnutime"));
		_mnuriseset.AddEvents();
		htControls.Add("_mnuriseset", _mnuriseset);
		// A "-" caption between the Earth and Mars time scales.
		_mnusep0 = new CEnhancedMenu(this);
		_mnusep0.name = ("_mnusep0");
		_mnusep0.Text = ("-");
		_mnusep0.Enabled = bool.Parse("true");
		_mnusep0.Checked = bool.Parse("false");
		_mnusep0.AddToObject(("_mnutime"));
		_mnusep0.AddEvents();
		htControls.Add("_mnusep0", _mnusep0);
		_mnumarslmzt = new CEnhancedMenu(this);
		_mnumarslmzt.name = ("_mnumarslmzt");
		_mnumarslmzt.Text = ("Mars LMZT");
		_mnumarslmzt.Enabled = bool.Parse("true");
		_mnumarslmzt.Checked = bool.Parse("false");
		_mnumarslmzt.AddToObject(("_mnutime"));
		_mnumarslmzt.AddEvents();
		htControls.Add("_mnumarslmzt", _mnumarslmzt);
		_mnumarslmst = new CEnhancedMenu(this);
		_mnumarslmst.name = ("_mnumarslmst");
		_mnumarslmst.Text = ("Mars LMST");
		_mnumarslmst.Enabled = bool.Parse("true");
		_mnumarslmst.Checked = bool.Parse("false");
		_mnumarslmst.AddToObject(("_mnutime"));
		_mnumarslmst.AddEvents();
		htControls.Add("_mnumarslmst", _mnumarslmst);
		_mnumarsmtc = new CEnhancedMenu(this);
		_mnumarsmtc.name = ("_mnumarsmtc");
		_mnumarsmtc.Text = ("Mars MTC");
		_mnumarsmtc.Enabled = bool.Parse("true");
		_mnumarsmtc.Checked = bool.Parse("false");
		_mnumarsmtc.AddToObject(("_mnutime"));
		_mnumarsmtc.AddEvents();
		htControls.Add("_mnumarsmtc", _mnumarsmtc);
		_frmsetting = new CEnhancedForm(this);
		_frmsetting.name = ("_frmsetting");
		_frmsetting.Text = ("Astro Clock");
		_frmsetting.BackColor = Color.FromArgb(-2302756);
		_frmsetting.graphics.FillRectangle(new SolidBrush(_frmsetting.BackColor), 0, 0, _frmsetting.Width, _frmsetting.Height);
		_frmsetting.AddEvents();
		htControls.Add("_frmsetting", _frmsetting);
		// Item 0 is "Manual input"; _readinifile appends the site names after it.
		_cmbmars = new CEnhancedCombo(this);
		_cmbmars.name = ("_cmbmars");
		_cmbmars.Left = 1*(10);
		_cmbmars.Top = 1*(190);
		_cmbmars.Width = 1*(220);
		_cmbmars.Height = 1*(22);
		_cmbmars.Text = ("");
		_cmbmars.BackColor = Color.FromArgb(-1);
		_cmbmars.ForeColor = Color.FromArgb(-16777216);
		_cmbmars.Enabled = bool.Parse("true");
		_cmbmars.Visible = bool.Parse("true");
		_cmbmars.Font = new Font(_cmbmars.Font.Name, 1*(9), _cmbmars.Font.Style);
		_cmbmars.Items.Add("Manual input");
		_frmsetting.Controls.Add(_cmbmars);
		htControls.Add("_cmbmars", _cmbmars);
		_cmbmars.AddEvents();
		_label6 = new CEnhancedLabel(this);
		_label6.name = ("_label6");
		_label6.Left = 1*(160);
		_label6.Top = 1*(30);
		_label6.Width = 1*(75);
		_label6.Height = 1*(20);
		_label6.Text = ("Mars");
		_label6.BackColor = Color.FromArgb(-2302756);
		_label6.ForeColor = Color.FromArgb(-16777216);
		_label6.Enabled = bool.Parse("true");
		_label6.Visible = bool.Parse("true");
		_label6.Font = new Font(_label6.Font.Name, 1*(10), _label6.Font.Style);
		_frmsetting.Controls.Add(_label6);
		htControls.Add("_label6", _label6);
		_label5 = new CEnhancedLabel(this);
		_label5.name = ("_label5");
		_label5.Left = 1*(80);
		_label5.Top = 1*(30);
		_label5.Width = 1*(75);
		_label5.Height = 1*(20);
		_label5.Text = ("Earth");
		_label5.BackColor = Color.FromArgb(-2302756);
		_label5.ForeColor = Color.FromArgb(-16777216);
		_label5.Enabled = bool.Parse("true");
		_label5.Visible = bool.Parse("true");
		_label5.Font = new Font(_label5.Font.Name, 1*(10), _label5.Font.Style);
		_frmsetting.Controls.Add(_label5);
		htControls.Add("_label5", _label5);
		// _getmarstimezone overwrites this box whenever the Mars longitude changes.
		_txtztmars = new CEnhancedTextBox(this);
		_txtztmars.name = ("_txtztmars");
		_txtztmars.Left = 1*(160);
		_txtztmars.Top = 1*(110);
		_txtztmars.Width = 1*(70);
		_txtztmars.Height = 1*(22);
		_txtztmars.Text = ("0");
		_txtztmars.BackColor = Color.FromArgb(-1);
		_txtztmars.ForeColor = Color.FromArgb(-16777216);
		_txtztmars.Enabled = bool.Parse("true");
		_txtztmars.Visible = bool.Parse("true");
		_txtztmars.Font = new Font(_txtztmars.Font.Name, 1*(9), _txtztmars.Font.Style);
		_txtztmars.multiline = bool.Parse("false");
		_txtztmars.AddEvents();
		_frmsetting.Controls.Add(_txtztmars);
		htControls.Add("_txtztmars", _txtztmars);
		_txtlatmars = new CEnhancedTextBox(this);
		_txtlatmars.name = ("_txtlatmars");
		_txtlatmars.Left = 1*(160);
		_txtlatmars.Top = 1*(75);
		_txtlatmars.Width = 1*(70);
		_txtlatmars.Height = 1*(22);
		_txtlatmars.Text = ("0");
		_txtlatmars.BackColor = Color.FromArgb(-1);
		_txtlatmars.ForeColor = Color.FromArgb(-16777216);
		_txtlatmars.Enabled = bool.Parse("true");
		_txtlatmars.Visible = bool.Parse("true");
		_txtlatmars.Font = new Font(_txtlatmars.Font.Name, 1*(9), _txtlatmars.Font.Style);
		_txtlatmars.multiline = bool.Parse("false");
		_txtlatmars.AddEvents();
		_frmsetting.Controls.Add(_txtlatmars);
		htControls.Add("_txtlatmars", _txtlatmars);
		_txtlonmars = new CEnhancedTextBox(this);
		_txtlonmars.name = ("_txtlonmars");
		_txtlonmars.Left = 1*(160);
		_txtlonmars.Top = 1*(50);
		_txtlonmars.Width = 1*(70);
		_txtlonmars.Height = 1*(22);
		_txtlonmars.Text = ("0");
		_txtlonmars.BackColor = Color.FromArgb(-1);
		_txtlonmars.ForeColor = Color.FromArgb(-16777216);
		_txtlonmars.Enabled = bool.Parse("true");
		_txtlonmars.Visible = bool.Parse("true");
		_txtlonmars.Font = new Font(_txtlonmars.Font.Name, 1*(9), _txtlonmars.Font.Style);
		_txtlonmars.multiline = bool.Parse("false");
		_txtlonmars.AddEvents();
		_frmsetting.Controls.Add(_txtlonmars);
		htControls.Add("_txtlonmars", _txtlonmars);
		_txtlon = new CEnhancedTextBox(this);
		_txtlon.name = ("_txtlon");
		_txtlon.Left = 1*(80);
		_txtlon.Top = 1*(50);
		_txtlon.Width = 1*(75);
		_txtlon.Height = 1*(22);
		_txtlon.Text = ("0");
		_txtlon.BackColor = Color.FromArgb(-1);
		_txtlon.ForeColor = Color.FromArgb(-16777216);
		_txtlon.Enabled = bool.Parse("true");
		_txtlon.Visible = bool.Parse("true");
		_txtlon.Font = new Font(_txtlon.Font.Name, 1*(9), _txtlon.Font.Style);
		_txtlon.multiline = bool.Parse("false");
		_txtlon.AddEvents();
		_frmsetting.Controls.Add(_txtlon);
		htControls.Add("_txtlon", _txtlon);
		_txtzt = new CEnhancedTextBox(this);
		_txtzt.name = ("_txtzt");
		_txtzt.Left = 1*(80);
		_txtzt.Top = 1*(110);
		_txtzt.Width = 1*(75);
		_txtzt.Height = 1*(22);
		_txtzt.Text = ("0");
		_txtzt.BackColor = Color.FromArgb(-1);
		_txtzt.ForeColor = Color.FromArgb(-16777216);
		_txtzt.Enabled = bool.Parse("true");
		_txtzt.Visible = bool.Parse("true");
		_txtzt.Font = new Font(_txtzt.Font.Name, 1*(9), _txtzt.Font.Style);
		_txtzt.multiline = bool.Parse("false");
		_txtzt.AddEvents();
		_frmsetting.Controls.Add(_txtzt);
		htControls.Add("_txtzt", _txtzt);
		// DST spinner with Maximum 1. _frmsetting_close and _saveinifile read its Value.
		_numdst = new CEnhancedNumUpDown(this);
		_numdst.name = ("_numdst");
		_numdst.Left = 1*(80);
		_numdst.Top = 1*(140);
		_numdst.Width = 1*(75);
		_numdst.Maximum = new decimal((int)double.Parse("1"));
		_numdst.Value = new decimal((int)double.Parse("0"));
		_numdst.BackColor = Color.FromArgb(-1);
		_numdst.Enabled = bool.Parse("true");
		_numdst.Visible = bool.Parse("true");
		_numdst.AddEvents();
		_frmsetting.Controls.Add(_numdst);
		htControls.Add("_numdst", _numdst);
		_txtlat = new CEnhancedTextBox(this);
		_txtlat.name = ("_txtlat");
		_txtlat.Left = 1*(80);
		_txtlat.Top = 1*(75);
		_txtlat.Width = 1*(75);
		_txtlat.Height = 1*(22);
		_txtlat.Text = ("0");
		_txtlat.BackColor = Color.FromArgb(-1);
		_txtlat.ForeColor = Color.FromArgb(-16777216);
		_txtlat.Enabled = bool.Parse("true");
		_txtlat.Visible = bool.Parse("true");
		_txtlat.Font = new Font(_txtlat.Font.Name, 1*(9), _txtlat.Font.Style);
		_txtlat.multiline = bool.Parse("false");
		_txtlat.AddEvents();
		_frmsetting.Controls.Add(_txtlat);
		htControls.Add("_txtlat", _txtlat);
		_label4 = new CEnhancedLabel(this);
		_label4.name = ("_label4");
		_label4.Left = 1*(10);
		_label4.Top = 1*(75);
		_label4.Width = 1*(75);
		_label4.Height = 1*(25);
		_label4.Text = ("Latitude");
		_label4.BackColor = Color.FromArgb(-2302756);
		_label4.ForeColor = Color.FromArgb(-16777216);
		_label4.Enabled = bool.Parse("true");
		_label4.Visible = bool.Parse("true");
		_label4.Font = new Font(_label4.Font.Name, 1*(9), _label4.Font.Style);
		_frmsetting.Controls.Add(_label4);
		htControls.Add("_label4", _label4);
		// Title bar of the settings form.
		_imagebutton3 = new CEnhancedImageButton(this);
		_imagebutton3.name = ("_imagebutton3");
		_imagebutton3.Left = 1*(0);
		_imagebutton3.Top = 1*(0);
		_imagebutton3.Width = 1*(240);
		_imagebutton3.Height = 1*(20);
		_imagebutton3.Text = ("Astro Clock Settings");
		_imagebutton3.BackColor = Color.FromArgb(-2830136);
		_imagebutton3.ForeColor = Color.FromArgb(-1);
		_imagebutton3.imageMode = ("cStretchImage");
		_imagebutton3.Transparent = bool.Parse("false");
		_imagebutton3.Enabled = bool.Parse("false");
		_imagebutton3.Visible = bool.Parse("true");
		_imagebutton3.MyBitmap = Other.GetBitmapFromResource("b4p.black.gif");
		_imagebutton3.Font = new Font(_imagebutton3.Font.Name, 1*(9), _imagebutton3.Font.Style);
		_imagebutton3.AddEvents();
		_frmsetting.Controls.Add(_imagebutton3);
		htControls.Add("_imagebutton3", _imagebutton3);
		_label3 = new CEnhancedLabel(this);
		_label3.name = ("_label3");
		_label3.Left = 1*(10);
		_label3.Top = 1*(140);
		_label3.Width = 1*(75);
		_label3.Height = 1*(25);
		_label3.Text = ("DST");
		_label3.BackColor = Color.FromArgb(-2302756);
		_label3.ForeColor = Color.FromArgb(-16777216);
		_label3.Enabled = bool.Parse("true");
		_label3.Visible = bool.Parse("true");
		_label3.Font = new Font(_label3.Font.Name, 1*(9), _label3.Font.Style);
		_frmsetting.Controls.Add(_label3);
		htControls.Add("_label3", _label3);
		_label2 = new CEnhancedLabel(this);
		_label2.name = ("_label2");
		_label2.Left = 1*(10);
		_label2.Top = 1*(110);
		_label2.Width = 1*(75);
		_label2.Height = 1*(25);
		_label2.Text = ("Time Zone");
		_label2.BackColor = Color.FromArgb(-2302756);
		_label2.ForeColor = Color.FromArgb(-16777216);
		_label2.Enabled = bool.Parse("true");
		_label2.Visible = bool.Parse("true");
		_label2.Font = new Font(_label2.Font.Name, 1*(9), _label2.Font.Style);
		_frmsetting.Controls.Add(_label2);
		htControls.Add("_label2", _label2);
		_label1 = new CEnhancedLabel(this);
		_label1.name = ("_label1");
		_label1.Left = 1*(10);
		_label1.Top = 1*(50);
		_label1.Width = 1*(75);
		_label1.Height = 1*(25);
		_label1.Text = ("Longitude");
		_label1.BackColor = Color.FromArgb(-2302756);
		_label1.ForeColor = Color.FromArgb(-16777216);
		_label1.Enabled = bool.Parse("true");
		_label1.Visible = bool.Parse("true");
		_label1.Font = new Font(_label1.Font.Name, 1*(9), _label1.Font.Style);
		_frmsetting.Controls.Add(_label1);
		htControls.Add("_label1", _label1);
		_label7 = new CEnhancedLabel(this);
		_label7.name = ("_label7");
		_label7.Left = 1*(10);
		_label7.Top = 1*(170);
		_label7.Width = 1*(130);
		_label7.Height = 1*(25);
		_label7.Text = ("Martian Sites");
		_label7.BackColor = Color.FromArgb(-2302756);
		_label7.ForeColor = Color.FromArgb(-16777216);
		_label7.Enabled = bool.Parse("true");
		_label7.Visible = bool.Parse("true");
		_label7.Font = new Font(_label7.Font.Name, 1*(9), _label7.Font.Style);
		_frmsetting.Controls.Add(_label7);
		htControls.Add("_label7", _label7);
	}

}
	
}
