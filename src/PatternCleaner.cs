/*
 * Copies the layout of every ObstacleSorter in the scene into a new "cleaned objs" hierarchy. The
 * copies are bare GameObjects that keep only names, tags and transforms, and each copied sorter
 * root gets a fresh ObstacleSorter. Children are copied only for objects tagged composite.
 */
using UnityEngine;

public class PatternCleaner : MonoBehaviour {

    /// <summary>
    /// Returns a new unparented object with obj's name, tag and local transform, and recurses into
    /// its children only when the tag is composite.
    /// </summary>
    GameObject CleanObject(GameObject obj) {
        GameObject cleanedObj = new GameObject(obj.name);
        cleanedObj.transform.localPosition = obj.transform.localPosition;
        cleanedObj.transform.localRotation = obj.transform.localRotation;
        cleanedObj.transform.localScale = obj.transform.localScale;

        cleanedObj.tag = obj.tag;

        if (obj.tag == "composite") {
            for(int i = 0; i < obj.transform.childCount; i++) {
                GameObject child = CleanObject(obj.transform.GetChild(i).gameObject);
                // Assigning parent keeps the child's world pose, so the source child's local
                // position, rotation and scale are copied again afterwards.
                child.transform.parent = cleanedObj.transform;
                child.transform.localPosition = obj.transform.GetChild(i).localPosition;
                child.transform.localRotation = obj.transform.GetChild(i).localRotation;
                child.transform.localScale = obj.transform.GetChild(i).localScale;
            }
        }

        return cleanedObj;
    }

	void Start () {
        GameObject cleanedContainer = new GameObject("cleaned objs");
        ObstacleSorter[] sorters = FindObjectsOfType<ObstacleSorter>();
        foreach (ObstacleSorter sorter in sorters) {
            GameObject cleanedSorter = new GameObject(sorter.gameObject.name);
            cleanedSorter.transform.parent = cleanedContainer.transform;
            cleanedSorter.AddComponent<ObstacleSorter>();
            for (int i = 0; i < sorter.transform.childCount; i++) {
                GameObject cleanedChild = CleanObject(sorter.transform.GetChild(i).gameObject);
                cleanedChild.transform.parent = cleanedSorter.transform;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
