/*
 * Trims every entry and drops those left empty, so {" a ", "  ", "b"} becomes {"a", "b"}.
 */
using UnityEngine;
using System.Collections.Generic;
public class DeleteStringBlank : MonoBehaviour {


	public static string[] DeleteBlank(string[] array)
	{
		List<string> newArray=new List<string>();

		for(int i=0;i<array.Length;++i)
		{
			if(array[i].Trim().Length!=0)
			{
				newArray.Add(array[i].Trim());
			}
		}
		array=newArray.ToArray();
		return array;
	}
}
