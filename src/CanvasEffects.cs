/*
 * Keeps this canvas alive across scene loads by marking it in Awake.
 */
using UnityEngine;

public class CanvasEffects : MonoBehaviour {

  
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

	
}
