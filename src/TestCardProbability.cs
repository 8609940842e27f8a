/*
 * Logs sample results from the card service's GetBuyCardCharacterIdSet. It makes ten calls for
 * each combination of the flag with counts 5 and 1, then six more calls through the print helper,
 * which alternate counts 1 and 5 with the flag false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestCardProbability : MonoBehaviour 
{
	void Start() 
	{
		ICardService service = ServiceFactory.SharedFactory.GetCardService();

		for (int k = 0; k < 10; ++k) {
			IList<int> ids = service.GetBuyCardCharacterIdSet(false, 5);
			string s = string.Empty;
			for (int i = 0; i < ids.Count; ++i) {
				// Each id is prefixed with a comma, so ids 3 and 7 log as "selected char ids , 3,
				// 7".
				s = s + ", " + ids[i];
			}
			Debug.Log("selected char ids " + s);
		}

		for (int k = 0; k < 10; ++k) {
			IList<int> ids = service.GetBuyCardCharacterIdSet(true, 5);
			string s = string.Empty;
			for (int i = 0; i < ids.Count; ++i) {
				s = s + ", " + ids[i];
			}
			Debug.Log("selected char ids " + s);
		}

		for (int k = 0; k < 10; ++k) {
			IList<int> ids = service.GetBuyCardCharacterIdSet(false, 1);
			string s = string.Empty;
			for (int i = 0; i < ids.Count; ++i) {
				s = s + ", " + ids[i];
			}
			Debug.Log("selected char ids " + s);
		}

		for (int k = 0; k < 10; ++k) {
			IList<int> ids = service.GetBuyCardCharacterIdSet(true, 1);
			string s = string.Empty;
			for (int i = 0; i < ids.Count; ++i) {
				s = s + ", " + ids[i];
			}
			Debug.Log("selected char ids " + s);
		}
		Debug.Log("=====================================");
		print(service.GetBuyCardCharacterIdSet(false, 1));
		print(service.GetBuyCardCharacterIdSet(false, 5));
		print(service.GetBuyCardCharacterIdSet(false, 1));
		print(service.GetBuyCardCharacterIdSet(false, 5));
		print(service.GetBuyCardCharacterIdSet(false, 1));
		print(service.GetBuyCardCharacterIdSet(false, 5));
	}

	/// <summary>
	/// Because this overload takes IList&lt;int&gt;, the calls above bind here rather than to
	/// MonoBehaviour's static print(object).
	/// </summary>
	void print(IList<int> ids) {
		string s = string.Empty;
		for (int i = 0; i < ids.Count; ++i) {
			s = s + ", " + ids[i];
		}
		Debug.Log("selected char ids " + s);
	}
	
	void Update() 
	{
		
	}
}
