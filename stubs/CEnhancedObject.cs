// Stand-in for the runtime library that the generated code expects: the event hub. It runs the
// subs of b4p.htSubs for the events of the controls and of outside objects (_hard, _hk, _ni).
using System;
using System.Collections;
using System.Reflection;

namespace Dbasic.EnhancedControls {
public interface IEnhancedControl
{
	void AddRunTimeEvent(string eventName, string subName);
}

public class CEnhancedObject
{
	private b4p b;
	// Outside object -> its name ("_hk").
	public Hashtable htShemotAzamim = new Hashtable();
	// "<name>_<event>" -> the sub that AddRunTimeEvent put in place of "<name>_<event>".
	private Hashtable htEvents = new Hashtable();

	public CEnhancedObject(b4p b) {
		this.b = b;
	}

	public object GetControlStringOrRef(string name) {
		return b.htControls["_" + name.ToLower(b4p.cul)];
	}

	/// <summary>
	/// The handler attached to outside objects' events: runs "<name>_<event>" for the sender's
	/// event that holds this handler.
	/// </summary>
	public void MetapelEruim(object sender, EventArgs e) {
		foreach (EventInfo ev in sender.GetType().GetEvents()) {
			FieldInfo field = sender.GetType().GetField(ev.Name, BindingFlags.Instance | BindingFlags.NonPublic);
			Delegate handlers = field == null ? null : (Delegate)field.GetValue(sender);
			if (handlers == null) continue;
			foreach (Delegate d in handlers.GetInvocationList()) {
				if (d.Target == this && d.Method.Name == "MetapelEruim") Raise((string)htShemotAzamim[sender], ev.Name);
			}
		}
	}

	public void AddRunTimeEvent(object obj, string name, string eventName, string subName) {
		htEvents[name + "_" + eventName.ToLower(b4p.cul)] = subName;
	}

	/// <summary>
	/// Runs the sub of that event of the named object, when the program has one.
	/// </summary>
	public void Raise(string name, string eventName, params object[] args) {
		string key = name + "_" + eventName.ToLower(b4p.cul);
		Delegate sub = (Delegate)b.htSubs[htEvents[key] ?? key];
		if (sub == null) return;
		b.sender = name;
		sub.DynamicInvoke(args);
	}
}
}
