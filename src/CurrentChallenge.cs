/*
 * On each enable, reads the current challenge level from LevelManager and shows the matching one
 * of four challenge map objects while hiding the other three.
 */
using UnityEngine;

public class CurrentChallenge : MonoBehaviour {

    public GameObject[] currentChallengeMap;

    void OnEnable()
    {
        // This runs in OnEnable rather than Start, so the choice is refreshed every time the
        // object is re-enabled. The array needs at least four entries. A value outside 0 to 3
        // matches no case and leaves all four maps as they were. Example: a level of 2 turns on
        // only currentChallengeMap[2].
        switch (LevelManager.instance.CurrentChallengeLevel())
        {
            case 0:
                currentChallengeMap[0].SetActive(true);
                currentChallengeMap[1].SetActive(false);
                currentChallengeMap[2].SetActive(false);
                currentChallengeMap[3].SetActive(false);
                break;
            case 1:
                currentChallengeMap[0].SetActive(false);
                currentChallengeMap[1].SetActive(true);
                currentChallengeMap[2].SetActive(false);
                currentChallengeMap[3].SetActive(false);
                break;
            case 2:
                currentChallengeMap[0].SetActive(false);
                currentChallengeMap[1].SetActive(false);
                currentChallengeMap[2].SetActive(true);
                currentChallengeMap[3].SetActive(false);
                break;
            case 3:
                currentChallengeMap[0].SetActive(false);
                currentChallengeMap[1].SetActive(false);
                currentChallengeMap[2].SetActive(false);
                currentChallengeMap[3].SetActive(true);
                break;
        }
    }
}
