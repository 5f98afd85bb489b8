/*
 * Hides this object and its active children at start by disabling each Renderer found beneath it.
 */
using UnityEngine;

public class DisableAllMeshes : MonoBehaviour {

    public Renderer[] renderers;

    // Use this for initialization
    void Start () {

        renderers = gameObject.GetComponentsInChildren<Renderer>();

        foreach (var renderer in renderers)
        {
            renderer.enabled = false;
        }
    }
	
}
