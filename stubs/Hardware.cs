// Plain stand-in for the handheld's hardware library: there is no backlight and no Today screen
// here, and the keyboard's Down and Enter keys stand for the navigation keys.
using System.Windows.Forms;

namespace System {
public class Hardware
{
	public string NetVersion {
		get { return Environment.Version.ToString(); }
	}

	public void GCCollect() {
		GC.Collect();
	}

	public void BackLightOn() {
		Console.WriteLine("BackLightOn");
	}

	public void BackLightNormal() {
		Console.WriteLine("BackLightNormal");
	}

	// The handheld's home screen comes to the front: here the program's windows are minimized.
	public void ShowTodayScreen() {
		foreach (Form form in Application.OpenForms) form.WindowState = FormWindowState.Minimized;
	}
}

public class HardKeys
{
	public event EventHandler HardKeyPressed;
	public int KeyPressed;
	public int KeyDown = (int)Keys.Down;
	public int KeyEnter = (int)Keys.Enter;

	// The three flags choose the handheld's key groups; the keyboard needs none of them.
	public HardKeys(Form form, bool flag1, bool flag2, bool flag3) {
		form.KeyPreview = true;
		form.KeyDown += delegate(object sender, KeyEventArgs e) {
			if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Enter) return;
			KeyPressed = (int)e.KeyCode;
			if (HardKeyPressed != null) HardKeyPressed(this, EventArgs.Empty);
		};
	}
}
}
