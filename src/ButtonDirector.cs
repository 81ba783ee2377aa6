/*
 * Handles UI buttons. It starts scene transitions through a shared "ScreenSwitchingImage" panel,
 * saves settings or resets flags depending on the current scene, and slides and resizes back
 * panels. It also toggles the save-clear confirmation panel and wipes the save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonDirector : MonoBehaviour
{
    public string SceneNamebf;
    public string BackName;
    SeDirector SE;
    void Start() {
        SE =  GameObject.Find("SeDirector").GetComponent<SeDirector>();
    }

    public void LoadScene() {
        // SceneNamebf is set on the transition panel's own ButtonDirector by PushButton, so this
        // loads the scene chosen there.
        SceneManager.LoadScene(SceneNamebf);
    }

    public void PushButton(string SceneName) {
        GameObject panel = GameObject.Find("ScreenSwitchingImage");
        panel.GetComponent<Animator>().enabled = true;
        panel.GetComponent<ButtonDirector>().SceneNamebf = SceneName;
        SaveManager manager = new SaveManager();
        SaveData data = manager.Load();
        // In the sound settings scene, pressing a button saves the current BGM and SE volumes from
        // the audio sources instead of playing the push sound.
        if (Application.loadedLevelName == "SoundScene") {
            data.BGMvolume = GameObject.Find("BgmDirector").GetComponent<AudioSource>().volume;
            data.SEvolume = GameObject.Find("SeDirector").GetComponent<AudioSource>().volume;
            manager.Save(data);
        }
        else {
            SE.pushse();
        }
        if (Application.loadedLevelName == "AchievementsScene") {
            // Leaving the achievements scene replaces the "new" flags with a fresh all-false array
            // of 100, so highlights show only once.
            data.achievementsnew = new bool[100];
            manager.Save(data);
        }
    }

    public void ButtonBackMove() {
        GameObject panel = GameObject.Find(BackName);
        Animator animator = panel.GetComponent<Animator>();
        animator.enabled = true;
        animator.Play("Fill");
        // Clearing a leftover Off trigger keeps the panel from closing right after Fill starts.
        animator.ResetTrigger("Off");
        // The panel moves right by half the width difference, then takes the canvas size. For
        // example, a 1920 canvas and a 400 panel give slip 1520, so the panel moves 760.
        float slip = GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta.x - panel.GetComponent<RectTransform>().sizeDelta.x;
        panel.GetComponent<RectTransform>().position += Vector3.right*slip/2;
        panel.GetComponent<RectTransform>().sizeDelta = GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta;
    }

    public void ButtonBackMoveOff() {
        GameObject panel = GameObject.Find(BackName);
        panel.GetComponent<Animator>().SetTrigger("Off");
    }

    public void ClearButton(GameObject panel) {
        SE.pushse();
        Animator animator = panel.GetComponent<Animator>();
        animator.enabled = true;
        // displayf records whether the panel is shown. It picks the opening or closing clip and is
        // then flipped.
        if (!panel.GetComponent<SaveClearPanelController>().displayf) {
            animator.Play("SaveClear",0,0);
        }
        else {
            animator.Play("SaveClear*",0,0);
        }
        panel.GetComponent<SaveClearPanelController>().displayf = !panel.GetComponent<SaveClearPanelController>().displayf;
    }
    
    public void ClearYesButton() {
        BgmDirector BGM = GameObject.Find("BgmDirector").GetComponent<BgmDirector>();
        // Stopping first makes menumusic's isPlaying check fail, so the menu track restarts from
        // the beginning.
        BGM.stopmusic();
        BGM.menumusic();
        SaveManager manager = new SaveManager();
        // A new SaveData replaces all progress, with only the volumes set to 0.3 for BGM and 1 for
        // SE.
        SaveData data = new SaveData();
        data.BGMvolume = 0.3f;
        data.SEvolume = 1;
        manager.Save(data);
        PushButton("TitleScene");
    }
}
