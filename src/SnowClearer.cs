/*
 * Shows or hides the loader's blade object on request.
 */
using UnityEngine;

/// <summary>The loader's clearing blade.</summary>
public class SnowClearer : MonoBehaviour
{
    public GameObject blade;

    public void ToggleClearer(bool on)
    {
        blade.SetActive(on);
    }
}
