/*
 * One pet's record. PetService fills the fixed fields from the pet table, and owned, level and
 * isLock from saved prefs.
 */
using LitJson;
using UnityEngine;

public class Pet
{
	public string name;
	public int id;
	public int quality;
	public int level;
	public bool owned;
	public bool isLock;
	public int lockPrice;
	public int onLockLevel;
	public int onLockPrice;
	public string onLockPriceType;
	public string model;
	public string desc;
	public string image;
	public JsonData skills;
}
