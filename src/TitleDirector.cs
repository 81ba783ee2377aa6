using UnityEngine;
using TMPro;
using UnityEngine.UI; 
 

public class TitleDirector : MonoBehaviour
{
    SaveManager manager = new SaveManager();
    SaveData save;

    GameObject BGM;
    GameObject SE;
    // Start is called before the first frame update
    void Start()
    {
        // Saved volumes are applied on the title screen, overwriting whatever the persistent
        // players held.
        save = manager.Load();

        BGM = GameObject.Find("BgmDirector");
        SE = GameObject.Find("SeDirector");

        BGM.GetComponent<AudioSource>().volume = save.BGMvolume;
        SE.GetComponent<AudioSource>().volume = save.SEvolume;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
