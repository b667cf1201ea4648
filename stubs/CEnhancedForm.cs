// Stand-in for the runtime library that the generated code expects: a form the size of the
// device screen that draws on a bitmap kept as its background.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls {
public class CEnhancedForm : Form, IEnhancedControl
{
	private b4p b;
	public string name;
	public Graphics graphics;

	public CEnhancedForm(b4p b) {
		this.b = b;
		StartPosition = FormStartPosition.Manual;
		Bounds = Screen.PrimaryScreen.Bounds;
		DoubleBuffered = true;
		BackgroundImageLayout = ImageLayout.None;
		BackgroundImage = new Bitmap(Width, Height);
		graphics = Graphics.FromImage(BackgroundImage);
	}

	public void AddRunTimeEvent(string eventName, string subName) {
		b.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
	}

	public void AddEvents() {
		FormClosing += closing;
		FormClosed += closed;
	}

	// A secondary form is only hidden, so it can be shown again, unless the program is ending.
	private void closing(object sender, FormClosingEventArgs e) {
		if (this != b.mainForm && !b.quitFlag && e.CloseReason != CloseReason.FormOwnerClosing) {
			e.Cancel = true;
			Hide();
		}
		b.CEnhancedObject.Raise(name, "close");
	}

	private void closed(object sender, FormClosedEventArgs e) {
		if (this == b.mainForm) b.CloseProgram();
	}

	/// <summary>
	/// The first form shown is the one Application.Run runs; a later one is shown on top of it.
	/// </summary>
	public void show() {
		if (b.mainForm == null) {
			b.mainForm = b.shownForm = this;
		} else if (!b.mainForm.Visible) {
			if (this != b.mainForm) b.mainForm.Shown += delegate { show(); };
		} else {
			if (this != b.mainForm) Owner = b.mainForm;
			Show();
			WindowState = FormWindowState.Normal;
			BringToFront();
			Activate();
		}
	}

	public void drawImage(Graphics g, Image image, int x1, int y1, int x2, int y2) {
		g.DrawImage(image, Rectangle.FromLTRB(x1, y1, x2, y2));
		Invalidate(true);
	}

	public void drawString(Graphics g, string text, int fontSize, int x1, int y1, int x2, int y2, Color color) {
		using (Font font = new Font(Font.FontFamily, fontSize))
		using (Brush brush = new SolidBrush(color)) {
			g.DrawString(text, font, brush, RectangleF.FromLTRB(x1, y1, x2, y2));
		}
		Invalidate(true);
	}

	public void line(Graphics g, int x1, int y1, int x2, int y2, Color color, bool box, bool fill) {
		Rectangle r = Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
		using (Pen pen = new Pen(color))
		using (Brush brush = new SolidBrush(color)) {
			if (box && fill) g.FillRectangle(brush, r);
			else if (box) g.DrawRectangle(pen, r);
			else g.DrawLine(pen, x1, y1, x2, y2);
		}
		Invalidate(true);
	}

	public void polygon(Graphics g, string[] xs, int xFrom, string[] ys, int yFrom, int count, Color color, bool fill) {
		PointF[] points = new PointF[count];
		for (int i = 0; i < count; i++) {
			points[i] = new PointF(float.Parse(xs[xFrom + i], b4p.cul), float.Parse(ys[yFrom + i], b4p.cul));
		}
		using (Pen pen = new Pen(color))
		using (Brush brush = new SolidBrush(color)) {
			if (fill) g.FillPolygon(brush, points); else g.DrawPolygon(pen, points);
		}
		Invalidate(true);
	}

	public void circle(Graphics g, int x, int y, int radius, Color color, bool fill) {
		Rectangle r = new Rectangle(x - radius, y - radius, 2 * radius, 2 * radius);
		using (Pen pen = new Pen(color))
		using (Brush brush = new SolidBrush(color)) {
			if (fill) g.FillEllipse(brush, r); else g.DrawEllipse(pen, r);
		}
		Invalidate(true);
	}
}
}
