/*
 * Carries a posted notification's sender, name and optional data; NotificationCenter calls the
 * observer method named by name.
 */
using UnityEngine;
using System.Collections;

public class Notification {
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component sender, string name) : this(sender, name, null) {
	}

	public Notification(Component sender, string name, Hashtable data) {
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
