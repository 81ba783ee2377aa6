/*
 * Checks that SaveManager writes a changed SaveData to the persistent folder and reads it back. It
 * also checks that the copy under the data folder keeps its shipped values.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void SaveWritesCountersFlagsAndVolumesThatLoadReadsBack()
    {
        SaveManager manager = new SaveManager();
        SaveData data = manager.Load();
        Assert.Equal(0.3f, data.BGMvolume);
        Assert.Equal(100, data.playData.Length);
        data.playData[manager.playdataDictionary["jumpcnt"]] = 42;
        data.achievements[manager.AchievementsDictionary["consectivedeath10"]] = true;
        data.achievementsnew[manager.AchievementsDictionary["antigravity"]] = true;
        data.SEvolume = 0.25f;
        manager.Save(data);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "savedata.json")));
        // The data folder copy still has SEvolume 1 after Save, so only the persistent file takes
        // the edits.
        Assert.Equal(1f, JsonUtility.FromJson<SaveData>(File.ReadAllText(Path.Combine(Application.dataPath, "savedata.json"))).SEvolume);

        SaveData loaded = manager.Load();
        // The raw indices 1, 1 and 57 must match what the dictionaries give for jumpcnt,
        // consectivedeath10 and antigravity.
        Assert.Equal(42, loaded.playData[1]);
        Assert.True(loaded.achievements[1]);
        Assert.True(loaded.achievementsnew[57]);
        Assert.Equal(0.25f, loaded.SEvolume);
        Assert.Equal(0.3f, loaded.BGMvolume);
    }
}
