/*
 * Samples 10000 pet purchases and logs how often each id from 0 to 19 came up.
 */
using UnityEngine;

public class choukatest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        int[] times = new int[20];
        for (int i = 0; i < times.Length; i++)
        {
            times[i] = 0;
        }
        for (int i = 0; i < 10000; i++)
        {
            // The returned pet's id is used directly as the index into the count array.
            int characterId = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(false).id;
            times[characterId] ++;
        }
        for (int i = 0; i < times.Length; i++)
        {
            Debug.Log("characterId=" + i + "Time is " + times[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
