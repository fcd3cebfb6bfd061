// Stand-in for the game's link to an outside ads service (not had here): logs what it is sent.
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static AdsController instance;

    void Awake()
    {
        instance = this;
    }

    public void UpdateStore()
    {
        Debug.Log("[ads] update store");
    }
}
