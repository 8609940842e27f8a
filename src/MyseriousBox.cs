/*
 * Holds a box's id, description and skill data as parsed JSON.
 */
using LitJson;

public class MyseriousBox
{
	public int id;
	public string desc;
	public JsonData skill;
}
