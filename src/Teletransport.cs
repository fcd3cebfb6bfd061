using UnityEngine;

/// <summary>
/// A teleporter pad. Its enabled flag says whether it can send a monster; the light shows it.
/// </summary>
public class Teletransport : MonoBehaviour {

    public GameObject light;

    public void EnableLight() {
        light.SetActive(true);
    }

    public void DisableLight() {
        light.SetActive(false);
    }
}
