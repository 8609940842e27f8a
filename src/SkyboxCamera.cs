/*
 * Each frame sets this object's rotation to the Euler angles in SkyBoxRotation, also while in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SkyboxCamera : MonoBehaviour
{
    private Camera SkyCamera;
    public Vector3 SkyBoxRotation;

    void Start()
    {
        SkyCamera = GetComponent<Camera>();
    }

    public void SetSkyBoxRotation(Vector3 rotation)
    {
        SkyBoxRotation = rotation;
    }

    void Update()
    {
        SkyCamera.transform.rotation = Quaternion.Euler(SkyBoxRotation);
    }
}
