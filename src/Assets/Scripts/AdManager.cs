/*
 * Shows the Unity Ads placement named "video" whenever ShowVideo is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public void ShowVideo()
    {
        Advertisement.Show("video");
    }
}
