using UnityEngine;

/// <summary>
/// A step of the map path, on a level button. Level l of world w stands at step w * 21 + l
/// (each world's challenge takes the step after its 20 levels).
/// </summary>
public class Step : MonoBehaviour {

    public int step;

    public bool Arrived() {
        return LevelManager.instance.currentStep >= step;
    }
}
