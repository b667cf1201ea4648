// Stand-ins for the runtime library that the generated code expects: the controls, menus and
// timers. Each knows its program (b4p) and its lower-case name ("_timer1"), and its AddEvents
// makes its events run the subs "<name>_<event>" of b4p.htSubs.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls {
public class CEnhancedImageButton : Control, IEnhancedControl
{
	private b4p b;
	public string name;
	// "cStretchImage" or "cCenterImage".
	public string imageMode = "cStretchImage";
	// Shows what the form drew behind the button instead of BackColor.
	public bool Transparent;
	public Image MyBitmap;

	public CEnhancedImageButton(b4p b) {
		this.b = b;
		DoubleBuffered = true;
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}

	public void AddEvents() {
		Click += delegate { b.CEnhancedObject.Raise(name, "click"); };
	}

	protected override void OnTextChanged(EventArgs e) {
		base.OnTextChanged(e);
		Invalidate();
	}

	// Disabled buttons are readouts, so they are painted as enabled ones.
	protected override void OnPaint(PaintEventArgs e) {
		Graphics g = e.Graphics;
		Image behind = Parent == null ? null : Parent.BackgroundImage;
		if (Transparent && behind != null) {
			g.DrawImage(behind, -Left, -Top, behind.Width, behind.Height);
		} else {
			using (Brush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, ClientRectangle);
		}
		if (MyBitmap != null && imageMode == "cCenterImage") {
			g.DrawImage(MyBitmap, (Width - MyBitmap.Width) / 2, (Height - MyBitmap.Height) / 2, MyBitmap.Width, MyBitmap.Height);
		} else if (MyBitmap != null) {
			g.DrawImage(MyBitmap, ClientRectangle);
		}
		TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
	}
}

public class CEnhancedTimer : Timer, IEnhancedControl
{
	private b4p b;
	public string name;

	public CEnhancedTimer(b4p b) {
		this.b = b;
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}

	public void AddEvents() {
		Tick += delegate { b.CEnhancedObject.Raise(name, "tick"); };
	}
}

public class CEnhancedMenu : MenuItem, IEnhancedControl
{
	private b4p b;
	public string name;

	public CEnhancedMenu(b4p b) {
		this.b = b;
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}

	public void AddEvents() {
		Click += delegate { b.CEnhancedObject.Raise(name, "click"); };
	}

	/// <summary>
	/// Puts the item on a form's main menu ("_frmmain") or under another menu ("_mnufile").
	/// </summary>
	public void AddToObject(string parent) {
		object target = b.htControls[parent.ToLower(b4p.cul)];
		if (target is Form) {
			Form form = (Form)target;
			if (form.Menu == null) form.Menu = new MainMenu();
			form.Menu.MenuItems.Add(this);
		} else {
			((Menu)target).MenuItems.Add(this);
		}
	}
}

public class CEnhancedCombo : ComboBox, IEnhancedControl
{
	private b4p b;
	public string name;

	public CEnhancedCombo(b4p b) {
		this.b = b;
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}

	// A change by the user or by code passes the index and the chosen item's text.
	public void AddEvents() {
		SelectedIndexChanged += delegate { b.CEnhancedObject.Raise(name, "selectionchanged", SelectedIndex.ToString(b4p.cul), SelectedItem == null ? "" : SelectedItem.ToString()); };
	}
}

public class CEnhancedLabel : Label, IEnhancedControl
{
	private b4p b;
	public string name;

	public CEnhancedLabel(b4p b) {
		this.b = b;
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}
}

public class CEnhancedTextBox : TextBox, IEnhancedControl
{
	private b4p b;
	public string name;

	public CEnhancedTextBox(b4p b) {
		this.b = b;
	}

	public bool multiline {
		get { return Multiline; }
		set { Multiline = value; }
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}

	public void AddEvents() {
		TextChanged += delegate { b.CEnhancedObject.Raise(name, "textchanged"); };
	}
}

public class CEnhancedNumUpDown : NumericUpDown, IEnhancedControl
{
	private b4p b;
	public string name;

	public CEnhancedNumUpDown(b4p b) {
		this.b = b;
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}

	public void AddEvents() {
		ValueChanged += delegate { b.CEnhancedObject.Raise(name, "valuechanged"); };
	}
}
}
