/*
 * Shakes the main camera briefly with a slight zoom-in, then restores the position and size
 * recorded at Start. ShakeCam ignores calls while a shake is running, so shakes never overlap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shake : MonoBehaviour {

    public static Shake instance;
    float shakeTime = 0.3f;
    float magnitude = 0.03f;
    float zoomPercent = 0.03f;
    private Vector3 originalCamPos;
    private float initSize;
    private bool shaking = false;
    private IEnumerator coroutine;


    void Start() {
        if (!instance) {
            instance = this;
        }
        // Recorded once, so every shake returns the camera to this spot even if it was moved after
        // Start.
        originalCamPos = Camera.main.transform.position;
        initSize = Camera.main.orthographicSize;

    }

    public void ShakeCam() {
        if (!shaking) {
            StartCoroutine(ShakeCamera());
        }
    }

    private IEnumerator ShakeCamera() {
        shaking = true;
        float elapsed = 0f;


        // Zooms in by zoomPercent, so a size of 5 becomes 4.85.
        Camera.main.orthographicSize -= Camera.main.orthographicSize * zoomPercent;
        while (elapsed < shakeTime) {
            elapsed += Time.deltaTime;
            float percentComplete = elapsed / shakeTime;
            // damper stays 1 for the first 75% of shakeTime and then falls to 0; at 90% complete,
            // 4*0.9-3 = 0.6, which gives a damper of 0.4.
            float damper = 1f - Mathf.Clamp(4f * percentComplete - 3f, 0f, 1f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }

        ResetShake();
        shaking = false;
    }

    private void ResetShake() {
        Camera.main.transform.position = originalCamPos;
        Camera.main.orthographicSize = initSize;
    }
}
