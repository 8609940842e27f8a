using UnityEngine;

/// <summary>
/// Every field is a string, so numbers such as id and price must be parsed by whoever reads them.
/// </summary>
public class TailData{

	public string name;
	public string id;
	public string topLevel;
	public string price;
	public string priceType;
	public string model;
	public string desc;
	public string image;
	public string skills;
	/// <summary>
	//{"name":"兰陵王", "id":"1", "topLevel":"30", "price":"3000", 
	//	"priceType":1,
	//	"model":"model_lanlingwang_1.assetbundle", 
	//	"desc":"龙尾，龙破天下。标属性=10*星级+20*品级。等级系数=globalCL + CL",
	//	"image":"test",
	//	"skills":["towerdestory_damage_add-0.01","towerdestory_hits_add-0.75"]
	//}
	/// </summary>
}
