/*
 * A tail's level, price, bought flag, art names, and its skills kept as raw LitJson data.
 */
using LitJson;
using UnityEngine;

public class Tail
{
	public string name;
	public int id;
	public int level;
	public int topLevel;
	public int price;
	public string priceTpye;
	public bool isBought;
	public string desc;
	public string model;
	public string image;
	public JsonData skills;
}
