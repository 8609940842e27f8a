/*
 * Logs LitJson round trips at Start: one object to JSON, a JSON string to JsonData, and a string
 * array and an object array to JSON and back.
 */
using UnityEngine;
using LitJson;
using System;

public class LitJsonTest : MonoBehaviour {
	string[] list2 = {"one", "two", "three", "four", "five"};
	public void PersonToJson()
	{
		Person person = new Person();
		person.Name = "Bill";
		person.Age = 7;
		person.Birthday = new DateTime(2007,7,17);

		// JsonMapper writes Person's public fields by name, so the output holds Name, Age and
		// Birthday.
		string personToJson = JsonMapper.ToJson(person);
		Debug.Log(personToJson);
		
	}

	public void JsonToPerson()
	{
		string jsonToPerson = "{'Name':'Jack','Age':10,'Birthday':'04/01/2004 00:00:00'}";
		JsonData jsonData = JsonMapper.ToObject(jsonToPerson);
		// Indexing JsonData by key returns another JsonData whose ToString gives the raw value,
		// and that value is parsed to get an int.
		int age = int.Parse (jsonData["Age"].ToString ());
		Debug.Log(jsonData["Name"].ToString ()); // Jack
		Debug.Log(age); // 10
		Debug.Log(jsonData["Birthday"].ToString());
	}

	public void arrayToJson()
	{
		string arrayToJson = JsonMapper.ToJson(list2);
		Debug.Log(arrayToJson);
		
		JsonData jsonData = JsonMapper.ToObject(arrayToJson);
		// Logs whether the parsed value is an array and how many items it has; for the five-string
		// array this prints True 5.
		Debug.Log(jsonData.IsArray + " " + jsonData.Count);
		
		// 可以用数组的遍历方式(同list)
		for (int i=0; i<jsonData.Count; i++)
		{
			Debug.Log(jsonData[i]);
		}
	}

	public void arrayPersonToJson()
	{
		// 创建四个Person对象
		Person Mike = new Person();
		Mike.Age = 5;
		Mike.Name = "Mike";
		Mike.Birthday = new DateTime(2009, 2, 10);
		
		Person Tom = new Person();
		Tom.Age = 9;
		Tom.Name = "Tom";
		Tom.Birthday = new DateTime(2005, 8, 8);

		Person Sally = new Person();
		Sally.Age = 13;
		Sally.Name = "Sally";
		Sally.Birthday = new DateTime(2001, 5, 24);

		Person James = new Person();
		James.Age = 22;
		James.Name = "James";
		James.Birthday = new DateTime(1992, 8, 14);

		// 创建数组Person[]
		Person[] userArray = {Mike, Tom, Sally, James};

		// Json序列化
		string userArrayToJson = JsonMapper.ToJson(userArray);
		Debug.Log(userArrayToJson);

		// Json反序列化
		JsonData jsonData = JsonMapper.ToObject(userArrayToJson);
		Debug.Log(jsonData.IsArray + " " + jsonData.Count);

		// 数组(Json表现为这样的：[{},{},{}])的遍历方式和list一样的
		for (int i=0; i<jsonData.Count; i++)
		{
			Debug.Log(jsonData[i]["Name"] + " " + jsonData[i]["Birthday"].ToString ());
			// Each element is itself JsonData, so its fields are read by key in the same way as
			// for a single object.
			int age = int.Parse (jsonData[i]["Age"].ToString ());
			Debug.Log(age);
		}
		
	}

	void Start () {
		PersonToJson ();
		JsonToPerson ();
		arrayToJson ();
		arrayPersonToJson ();
	}
		
	void Update () {
	}
}

/// <summary>
/// A plain data holder with public fields, in the shape that JsonMapper writes and reads in the
/// methods above.
/// </summary>
public class Person
{
	public string Name;    // 例如: Bill
	public int Age;        // 例如: 30
	public DateTime Birthday;  // 例如: 1994-11-29 06:00:00
}
