// Plain stand-in for the handheld's tray icon library: it hands on to Windows Forms' NotifyIcon.
using System;
using System.Drawing;

namespace NotifyIconNS {
public class NotifyIcon : IDisposable
{
	private System.Windows.Forms.NotifyIcon icon = new System.Windows.Forms.NotifyIcon();
	public event EventHandler Click;

	public NotifyIcon() {
		icon.Click += delegate(object sender, EventArgs e) {
			if (Click != null) Click(this, e);
		};
	}

	public void Add() {
		icon.Icon = SystemIcons.Application;
		icon.Visible = true;
	}

	public void Dispose() {
		icon.Dispose();
	}
}
}
