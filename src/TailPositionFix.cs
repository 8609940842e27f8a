/*
 * Attaches the player's tail model once, only while no tail exists yet and either a tail is in use
 * or the guide index is 0. It builds a container under the player's fourth child and loads tail6
 * for the guide, or else the tail matching the used tail's id. The tail is then placed at a deep
 * child's local position with z reduced by 1.
 */
using UnityEngine;

public class TailPositionFix : MonoBehaviour {

    private GameObject tail = null;

    public void SetupTailPosition()
    {
        bool guide = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 0;
        if (tail == null && (ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null || guide))
        {
            GameObject tempGameObject = new GameObject("tailContainer");
            tempGameObject.transform.parent = Player.sharedPlayer().transform.GetChild(3);
            tempGameObject.transform.localPosition = Vector3.zero;

            if (guide)          
            {
                tail = (GameObject)Instantiate(Resources.Load("tails/tail6"));
            }
            else
            {
                tail = (GameObject)Instantiate(Resources.Load("tails/tail" + ServiceFactory.SharedFactory.GetTailService().GetUsedTail().id));
            }

            tail.transform.parent = tempGameObject.transform;
            tail.transform.localPosition = Vector3.zero;

            Transform pos = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
            tail.transform.localPosition = new Vector3(pos.localPosition.x, pos.localPosition.y, pos.localPosition.z - 1);
        }
    }
}
