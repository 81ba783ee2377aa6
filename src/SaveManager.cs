/*
 * Save writes a SaveData to one JSON file, replacing its contents. Load reads it back, falling
 * back to a same-named file under Application.dataPath until the first save exists. Callers turn
 * stat and achievement names into indices of SaveData's arrays through the two dictionaries, so
 * every index must stay below 100, the length of those arrays.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Stores the save file as JSON under Application.persistentDataPath. It also holds the
/// name-to-index maps for stats and achievements.
/// </summary>
public class SaveManager : MonoBehaviour
{
    private string FilePath;
    /// <summary>
    /// Save and Load share this one name, so once a file exists under persistentDataPath, Load
    /// always prefers it over the one under dataPath.
    /// </summary>
    private string FileName = "savedata.json";


    //ここにセーブデータの文字列と添え字を入れる
    public Dictionary<string, int> playdataDictionary = new Dictionary<string, int>
    {
        {"playcnt", 0},
        {"jumpcnt", 1},
        {"guardcnt", 2},
        {"recoverycnt", 3},
        {"damagecnt", 4},
        {"maxspeed", 5},
        {"gameovercnt", 6},
        {"gameclearcnt", 7},
        {"abilitycnt", 8},
        {"consecutivegameovercnt", 9},
        {"raycnt", 10}
    };

    /// <summary>
    /// Indices do not follow listing order: consectivedeath10 holds 1, and no name holds 28. A
    /// repeated name throws when the dictionary is built. Two names given the same index would
    /// share one flag.
    /// </summary>
    public Dictionary<string, int> AchievementsDictionary = new Dictionary<string, int>
    {
        {"firstclear", 0},
        {"firstguard", 2},
        {"firstability", 3},
        {"recovery100", 4},
        {"continueguard10", 5},
        {"continueguard30", 6},
        {"unnaturaldeath", 7},
        {"firstplay", 8},
        {"play100", 9},
        {"clear100", 10},
        {"firstrecovery", 11},
        {"maxspeed", 12},
        {"consectivedeath10", 1},
        {"nonjump", 13},
        {"nonguard", 14},
        {"nonrecovery", 15},
        {"nonability", 16},
        {"continuousjump4", 17},
        {"continuousjump7", 18},
        {"consectivedeath50", 19},
        {"gameover10", 20},
        {"gameover100", 21},
        {"nodamage", 22},
        {"damage500", 23},
        {"damage5000", 24},
        {"overkill", 25},
        {"maxhp", 26},
        {"continueguard70", 27},
        {"guard1000", 29},
        {"guard5000", 30},
        {"deadsushant", 31},
        {"firsgameover", 32},
        {"consectivedeath100", 33},
        {"continuousjump13", 34},
        {"play1000", 35},
        {"clear1000", 36},
        {"gamejump50", 37},
        {"gamejump100", 38},
        {"gamejump150", 39},
        {"maxspeed2", 40},
        {"jump100", 41},
        {"jump1000", 42},
        {"jump5000", 43},
        {"ray1200", 44},
        {"ray2400", 45},
        {"ray4800", 46},
        {"ability100", 47},
        {"ability300", 48},
        {"recovery300", 49},
        {"damage100", 50},
        {"gamedamage7", 51},
        {"gamedamage8", 52},
        {"gamedamage9", 53},
        {"untimelydeath", 54},
        {"HP1", 55},
        {"gamedamage1", 56},
        {"antigravity", 57}
    };
    
    

    public void Save(SaveData save)
    {
        // persistentDataPath stays writable on every platform, where dataPath may be read-only.
        FilePath = Application.persistentDataPath + "/" + FileName;
        
        // JsonUtility writes SaveData's public fields, arrays included, as a single JSON object.
        string json = JsonUtility.ToJson(save);
        
        // Passing false for append truncates any existing file, so each save replaces the previous
        // one entirely.
        StreamWriter wr = new StreamWriter(FilePath, false);
        wr.Write(json);
        wr.Flush();
        wr.Close();
    }

    public SaveData Load()
    {
        // FilePath is rebuilt on every call, so neither Save nor Load depends on the other having
        // run first.
        FilePath = Application.persistentDataPath + "/" + FileName;
        // Until the first save, the file shipped under dataPath is read.
        if (!File.Exists(FilePath)) FilePath = Application.dataPath + "/" + FileName;
        
        // Throws if neither file exists.
        StreamReader rd = new StreamReader(FilePath);
        string json = rd.ReadToEnd();
        rd.Close();
        
        SaveData save = JsonUtility.FromJson<SaveData>(json);

        return save;
    }
}
