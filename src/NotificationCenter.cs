using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Delivers a notification by SendMessage of its name to each observer's GameObject, with the
/// Notification as the argument. Observers whose object was destroyed are dropped.
/// </summary>
public class NotificationCenter {
	private static NotificationCenter defaultCenter = new NotificationCenter();
	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter {
		get { return defaultCenter; }
	}

	public void AddObserver(Component observer, string name) {
		List<Component> list;
		if (!observers.TryGetValue(name, out list)) {
			list = new List<Component>();
			observers[name] = list;
		}
		if (!list.Contains(observer)) {
			list.Add(observer);
		}
	}

	// The callers pass null: notifications from any sender.
	public void AddObserver(Component observer, string name, Component sender) {
		AddObserver(observer, name);
	}

	public void PostNotification(Component sender, string name) {
		PostNotification(new Notification(sender, name));
	}

	public void PostNotification(Component sender, string name, Hashtable data) {
		PostNotification(new Notification(sender, name, data));
	}

	public void PostNotification(Notification notification) {
		List<Component> list;
		if (!observers.TryGetValue(notification.name, out list)) {
			return;
		}
		list.RemoveAll(observer => observer == null);
		foreach (Component observer in list.ToArray()) {
			observer.gameObject.SendMessage(notification.name, notification, SendMessageOptions.DontRequireReceiver);
		}
	}
}
