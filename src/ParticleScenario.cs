/*
 * Picks a scenery particle effect by level band. Every entry is hidden first, then one is shown
 * based on LevelToLoad, using bands of 20 levels: 0 to 19 uses particle[0], and 80 and above uses
 * particle[4].
 */
using UnityEngine;

public class ParticleScenario : MonoBehaviour {

    public GameObject[] particle;

    void Start()
    {

        for (int i = 0; i < particle.Length; i++)
        {
            if (particle[i] != null) {
                particle[i].SetActive(false);
            }
        }

        // Null entries are skipped, but the indexing needs at least five slots. For example, level
        // 45 fails the under-40 test, falls into the under-60 band and turns on particle[2].
        if (LevelManager.instance.LevelToLoad() < 20)
        {
            if (particle[0] != null) {
                particle[0].SetActive(true);
            }
        }
        else if (LevelManager.instance.LevelToLoad() < 40)
        {
            if (particle[1] != null)
            {
                particle[1].SetActive(true);
            }
        }
        else if (LevelManager.instance.LevelToLoad() < 60)
        {
            if (particle[2] != null)
            {
                particle[2].SetActive(true);
            }
        }
        else if (LevelManager.instance.LevelToLoad() < 80)
        {
            if (particle[3] != null)
            {
                particle[3].SetActive(true);
            }
        }
        else
        {
            if (particle[4] != null)
            {
                particle[4].SetActive(true);
            }
        }
    }

}
