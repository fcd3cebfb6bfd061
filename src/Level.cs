/*
 * Serializable record of one level's results and its TMX map file name.
 */
using UnityEngine;

[System.Serializable]
public class Level : PropertyAttribute
{
    public int level;
    public string name;
    public bool completed;
    public int time;
    public int stars;
    public int score;
    public string tmxFilename;
}
