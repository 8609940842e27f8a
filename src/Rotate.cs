using UnityEngine;
using TDTK;

/// <summary>
/// Holds no behaviour; it only has empty Start and Update methods.
/// </summary>
public class Rotate : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
