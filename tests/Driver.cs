using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tenmon.Tests {
/// <summary>
/// Runs the program as Main does, on an STA thread of its own, and drives it as a user does:
/// menus, buttons, keys and closing forms, through Control.Invoke on the program's thread.
/// </summary>
public sealed class Driver : IDisposable
{
	public static readonly string Ini = Path.Combine(Path.GetDirectoryName(typeof(b4p).Assembly.Location), "tenmon.ini");
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
	public readonly Thread Thread;
	public b4p Program;

	/// <summary>Starts the program with that tenmon.ini, or with none (first run).</summary>
	public Driver(params string[] iniLines) {
		if (iniLines.Length == 0) File.Delete(Ini); else File.WriteAllLines(Ini, iniLines);
		Thread = new Thread(() => new b4p(new string[0]));
		Thread.SetApartmentState(ApartmentState.STA);
		Thread.IsBackground = true;
		Thread.Start();
		Wait(() => (Program = FindProgram()) != null && Program.mainForm != null && Program.mainForm.Visible);
	}

	static readonly HashSet<b4p> started = new HashSet<b4p>();

	// The program this driver started: one whose forms no earlier driver found.
	static b4p FindProgram() {
		foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) {
			b4p program = form is CEnhancedForm ? (b4p)typeof(CEnhancedForm).GetField("b", Hidden).GetValue(form) : null;
			if (program != null && started.Add(program)) return program;
		}
		return null;
	}

	public static void Wait(Func<bool> condition, int seconds = 20) {
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!condition()) {
			if (DateTime.Now > end) throw new TimeoutException();
			Thread.Sleep(50);
		}
	}

	public T Get<T>(string name) {
		return (T)Program.htControls[name];
	}

	public T Do<T>(Func<T> f) {
		return (T)Program.mainForm.Invoke(f);
	}

	public void Do(Action a) {
		Program.mainForm.Invoke(a);
	}

	/// <summary>A value the program keeps in a field of its own ("var_at").</summary>
	public string Var(string name) {
		return Do(() => (string)typeof(b4p).GetField(name, Hidden).GetValue(Program));
	}

	public void Click(string menu) {
		Do(() => Get<MenuItem>(menu).PerformClick());
	}

	/// <summary>Clicks a menu item that opens a message box, and returns once the box is up.</summary>
	public void ClickToDialog(string menu) {
		Program.mainForm.BeginInvoke((Action)(() => Get<MenuItem>(menu).PerformClick()));
	}

	public void Press(string button) {
		Do(() => typeof(Control).GetMethod("OnClick", Hidden).Invoke(Get<Control>(button), new object[] { EventArgs.Empty }));
	}

	/// <summary>Keys typed on the X display after a click on the dial ("Return", "Down").</summary>
	public void Keys(string keys) {
		System.Diagnostics.Process.Start("xdotool", "mousemove 120 150 click 1 sleep 0.3 key " + keys).WaitForExit();
		Thread.Sleep(500);
	}

	/// <summary>One tick of that timer, as the timer raises it.</summary>
	public void Tick(string timer) {
		Do(() => typeof(Timer).GetMethod("OnTick", Hidden).Invoke(Get<Timer>(timer), new object[] { EventArgs.Empty }));
	}

	public string Text(string control) {
		return Do(() => Get<Control>(control).Text);
	}

	/// <summary>Opens Program → Settings, types the values given, and closes the form.</summary>
	public void Settings(params string[] controlsAndValues) {
		Click("_mnusettings");
		Do(() => {
			for (int i = 0; i < controlsAndValues.Length; i += 2) {
				Control c = Get<Control>(controlsAndValues[i]);
				if (c is NumericUpDown) ((NumericUpDown)c).Value = decimal.Parse(controlsAndValues[i + 1]);
				else if (c is ComboBox) ((ComboBox)c).SelectedIndex = int.Parse(controlsAndValues[i + 1]);
				else c.Text = controlsAndValues[i + 1];
			}
		});
		// Closed without waiting, so that an error box it raises can be answered.
		Program.mainForm.BeginInvoke((Action)(() => Get<Form>("_frmsetting").Close()));
		Do(() => { });
	}

	/// <summary>The readout as a time of day, and what follows it (" Asc").</summary>
	public TimeSpan Readout(out string rest) {
		Tick("_timer1");
		string text = Text("_imgbuttclock");
		rest = text.Substring(8);
		return TimeSpan.Parse(text.Substring(0, 8), CultureInfo.InvariantCulture);
	}

	public TimeSpan Readout() {
		string rest;
		return Readout(out rest);
	}

	public Color Pixel(int x, int y) {
		return Do(() => ((Bitmap)Program.mainForm.BackgroundImage).GetPixel(x, y));
	}

	/// <summary>Waits for a message box, answers it with that button, and returns its text.</summary>
	public string Answer(string button) {
		Form box = null;
		Wait(() => (box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null);
		string text = (string)box.GetType().GetField("msgbox_text", Hidden).GetValue(box);
		box.Invoke((Action)(() => box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick()));
		Wait(() => !Application.OpenForms.Cast<Form>().Contains(box));
		// Lets the program's thread leave the box's own message loop.
		Thread.Sleep(300);
		return text;
	}

	/// <summary>Closes the dial form and waits for the program to end.</summary>
	public void Exit() {
		Program.mainForm.BeginInvoke((Action)(() => Program.mainForm.Close()));
		Assert.True(Thread.Join(20000), "the program did not end");
	}

	public void Dispose() {
		if (Thread.IsAlive) Exit();
		File.Delete(Ini);
	}

	/// <summary>The shortest distance between two times of day, in seconds.</summary>
	public static double Apart(TimeSpan a, TimeSpan b) {
		double d = Math.Abs((a - b).TotalSeconds) % 86400;
		return Math.Min(d, 86400 - d);
	}

	public static double SystemZone {
		get { return TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours; }
	}
}
}
