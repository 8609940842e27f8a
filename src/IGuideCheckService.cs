/*
 * Contract that checks a guide condition for a given GameObject.
 */
using UnityEngine;

public interface IGuideCheckService{
    bool GuideCheckIsTrue(GameObject obj);
}
