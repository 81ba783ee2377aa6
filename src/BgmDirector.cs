/*
 * Keeps one background-music player alive across scene loads. It switches between menu, play and
 * victory clips and can start a "BGMdown" animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BgmDirector : MonoBehaviour
{
    public AudioClip MenuBGM;
    public AudioClip PlayBGM;
    public AudioClip VictoryBGM;
    AudioSource aud;
    Animator down;
    void Start()
    {
        // An object tagged BGM may already have come from an earlier scene, so a second copy
        // removes itself.
        if (GameObject.FindGameObjectsWithTag("BGM").Length > 1) {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this);
        aud = GetComponent<AudioSource>();
        down = GetComponent<Animator>();
    }

    void Update()
    {
        
    }
    public void playmusic() {
        // Each clip switch disables the Animator, which stops a running BGMdown animation, and
        // resets the pitch to 1.
        down.enabled = false;
        aud.pitch = 1;
        aud.clip = PlayBGM;
        aud.loop = false;
        aud.Play();
    }
    public void menumusic() {
        // If the menu track is already playing, it keeps going, so moving between menu scenes
        // doesn't restart it.
        if (!aud.isPlaying || aud.clip != MenuBGM) {
            down.enabled = false;
            aud.pitch = 1;
            aud.clip = MenuBGM;
            aud.loop = true;
            aud.Play();  
        }  
    }
    public void victorymusic() {
        if (aud.clip != VictoryBGM) {
            down.enabled = false;
            aud.pitch = 1;
            stopmusic();
            aud.clip = VictoryBGM;
            aud.loop = true;
            aud.Play();   
        }
    }
    public void downmusic() {
        // This guard keeps repeated calls from restarting the animation at frame 0.
        if (!down.enabled) {
            down.enabled = true;
            down.Play("BGMdown",0,0);
        }
    }

    public void stopmusic() {
        aud.Stop();
    }
}
