/*
 * Sets up one achievement entry from the save data when it starts, and also starts the menu music.
 */
using UnityEngine;
using TMPro;
using System;

public class AchievementsTextController : MonoBehaviour
{
    SaveData save;
    SaveManager manager;
    String objectname;
    BgmDirector BGM;
    void Start()
    {
        manager = new SaveManager();
        save = manager.Load();
        objectname = this.gameObject.name;
        BGM = GameObject.Find("BgmDirector").GetComponent<BgmDirector>();
        BGM.menumusic();
        // The object's own name is the key that picks this entry's index in the achievement
        // arrays. Renaming the object changes which achievement it shows.
        int cnts = manager.AchievementsDictionary[objectname];
        GameObject obj = this.transform.GetChild(0).gameObject;
        // Child 0 is visible only for unlocked achievements.
        if (save.achievements[cnts]) {
            obj.SetActive(true);
        }
        else {
            obj.SetActive(false);
        }
        // Achievements flagged as new get their Animator enabled, which lets an animation
        // highlight them.
        if (save.achievementsnew[cnts]) {
            GetComponent<Animator>().enabled = true;
        }
    }

    void Update()
    {
        
    }
}
