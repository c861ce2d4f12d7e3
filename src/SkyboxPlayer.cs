/*
 * Makes matSkyBox the scene skybox while enabled and clears the skybox when disabled.
 */
using UnityEngine;

public class SkyboxPlayer : MonoBehaviour {

    public Material matSkyBox;

    private void OnEnable()
    {
        RenderSettings.skybox = matSkyBox;
    }

    private void OnDisable()
    {
        RenderSettings.skybox = null;
    }
}
