/*
 * Empty behaviour whose methods do nothing.
 */
using UnityEngine;

public class testContent : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{

	}
    void WGGetLoginRecord()
    {
    }
}
