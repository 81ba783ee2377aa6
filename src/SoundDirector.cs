/*
 * Links two UI sliders to the volumes of the persistent background-music and sound-effect
 * AudioSources, and plays the push sound on every left-button release.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundDirector : MonoBehaviour
{
    public GameObject BGMsliderO;
    public GameObject SEsliderO;

    GameObject BGM;
    GameObject SE;
    // Start is called before the first frame update
    void Start()
    {
        BGM = GameObject.Find("BgmDirector");
        SE = GameObject.Find("SeDirector");

        // The sliders start at the volumes the sources already have.
        BGMsliderO.GetComponent<Slider>().value = BGM.GetComponent<AudioSource>().volume;
        SEsliderO.GetComponent<Slider>().value = SE.GetComponent<AudioSource>().volume;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, whatever the click landed on.
        if (Input.GetMouseButtonUp(0))
        {
            SE.GetComponent<SeDirector>().pushse();
        }
    }

    public void BGMslider(Slider slider)
    {
        // Uses the slider passed by the caller, not BGMsliderO.
        BGM.GetComponent<AudioSource>().volume = slider.value;
    }
    public void SEslider(Slider slider)
    {
        SE.GetComponent<AudioSource>().volume = slider.value;
    }
}
