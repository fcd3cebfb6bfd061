/*
 * Tracks a challenge's progress through its levels, keyed by id in PlayerPrefs. Start restores the
 * current level index and the purchased and completed flags. CompleteLevel either advances and
 * saves the level index or marks the whole challenge complete.
 */
using UnityEngine;

public class Challenge : MonoBehaviour {
    public Level[] levels;

    public string id = "CHA01";
    public int currentLevel;
    private bool purchased;
    public bool completed;


    void Start () {
		if(PlayerPrefs.HasKey("CurrentChaLevel" + id))
        {
            currentLevel = PlayerPrefs.GetInt("CurrentChaLevel" + id);
        }

        // Only the key's presence counts, here and for completion; the stored "TRUE" value is not
        // read.
        purchased = PlayerPrefs.HasKey("ChallengePurchased" + id);

        if (PlayerPrefs.HasKey("ChallengeCompleted" + id))
        {
            completed = true;
        }
    }


    public void CompleteLevel()
    {
        // With 3 levels, finishing index 0 or 1 advances, while finishing index 2 completes the
        // challenge and leaves currentLevel at 2.
        if(currentLevel < levels.Length - 1)
        {
            NextLevel();
        }else
        {
            Complete();
        }
    }

    public bool IsCompleted()
    {
        return completed;
    }

    public bool IsPurchased()
    {
        return purchased;
    }

    public void Complete()
    {
        Debug.Log("Challenge completed " + id);
        completed = true;
        PlayerPrefs.SetString("ChallengeCompleted" + id, "TRUE");
        PlayerPrefs.Save();
    }

    public void Purchase()
    {
        
        purchased = true;
        PlayerPrefs.SetString("ChallengePurchased" + id, "TRUE");
        PlayerPrefs.Save();
    }

    private void NextLevel()
    {
        currentLevel++;
        PlayerPrefs.SetInt("CurrentChaLevel" + id, currentLevel);
        PlayerPrefs.Save();
    }

    public string CurrentLevelName(){
        // If the index is past the end, the last level's name is used instead.
        if(currentLevel < levels.Length)
        {
            return levels[currentLevel].name;
        }else
        {
            return levels[levels.Length - 1].name;
        }
    }
}
