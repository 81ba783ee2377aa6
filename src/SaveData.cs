/*
 * Persisted state: stat values and achievement flags at the indices SaveManager's dictionaries
 * map, plus two volumes.
 */
using System;

[Serializable]
public class SaveData
{
    public float[] playData = new float[100];

    public float BGMvolume;
    public float SEvolume;
    
    public bool[] achievements = new bool[100];
    public bool[] achievementsnew = new bool[100];
}
