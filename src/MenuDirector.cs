using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Menu scene entry; only starts the menu music.
/// </summary>
public class MenuDirector : MonoBehaviour
{
    BgmDirector BGM;

    // Start is called before the first frame update
    void Start()
    {
        BGM = GameObject.Find("BgmDirector").GetComponent<BgmDirector>();
        BGM.menumusic();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
}
