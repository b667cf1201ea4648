// Stand-in for the runtime library that the generated code expects: the helpers (Other), the
// power operator (DDouble), the file streams and the number comparer's type.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls {
public class Other
{
	private b4p b;

	public Other(b4p b) {
		this.b = b;
	}

	/// <summary>
	/// The ticks of the date read exactly in that format (en-US).
	/// </summary>
	public long DateTimeParse(string date, string format) {
		return DateTime.ParseExact(date, format, b4p.cul).Ticks;
	}

	/// <summary>
	/// The image embedded in the program under exactly that name ("b4p.moon\0.gif").
	/// </summary>
	public Image GetBitmapFromResource(string name) {
		return new Bitmap(typeof(Other).Assembly.GetManifestResourceStream(name));
	}

	/// <summary>
	/// The image an image list holds; a file name loads that file.
	/// </summary>
	public Image GetBitmapFromString(object image) {
		return image as Image ?? new Bitmap((string)image);
	}

	/// <summary>
	/// The names, without the leading "_", of every control ("" for all forms) or of those on
	/// one form.
	/// </summary>
	public string[] GetControls(string form) {
		ArrayList names = new ArrayList();
		foreach (DictionaryEntry de in b.htControls) {
			string name = ((string)de.Key).Substring(1);
			Control control = de.Value as Control;
			if (ControlType(name) == "") continue;
			if (form == "" || control != null && control.Parent == GetControlOrNull(form)) names.Add(name);
		}
		return (string[])names.ToArray(typeof(string));
	}

	private object GetControlOrNull(string name) {
		return b.htControls["_" + name.ToLower(b4p.cul)];
	}

	public string ControlType(string name) {
		object o = GetControlOrNull(name);
		if (o is CEnhancedForm) return "Form";
		if (o is CEnhancedTextBox) return "TextBox";
		if (o is CEnhancedLabel) return "Label";
		if (o is CEnhancedImageButton) return "ImageButton";
		if (o is CEnhancedCombo) return "ComboBox";
		if (o is CEnhancedNumUpDown) return "NumUpDown";
		if (o is CEnhancedMenu) return "Menu";
		if (o is CEnhancedTimer) return "Timer";
		if (o is ArrayList) return "ImageList";
		return "";
	}

	/// <summary>
	/// Runs the program file with args; with no file, opens args (a URL) with the system's own
	/// handler (xdg-open where Mono's shell execute finds none).
	/// </summary>
	public void Shell(string file, string args) {
		if (file == "" && Environment.OSVersion.Platform == PlatformID.Unix) {
			Process.Start(new ProcessStartInfo("xdg-open", args) { UseShellExecute = false });
		} else if (file == "") {
			Process.Start(new ProcessStartInfo(args) { UseShellExecute = true });
		} else {
			Process.Start(file, args);
		}
	}
}

/// <summary>
/// The generated code's power operator: x * new DDouble(n) is x to the power n.
/// </summary>
public class DDouble
{
	private double power;

	public DDouble(double power) {
		this.power = power;
	}

	public static double operator *(double x, DDouble d) {
		return Math.Pow(x, d.power);
	}
}

public interface IStream
{
	void Close();
}

public class CStreamWriter : StreamWriter, IStream
{
	public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding) {
	}
}

public class CStreamReader : StreamReader, IStream
{
	public CStreamReader(string path, Encoding encoding) : base(path, encoding) {
	}
}

public class CCompareNumbers
{
}
}
