/*
 * Runs a timed, charge-gated ability whose effect object stretches horizontally while the ability
 * lasts. Update spends a full charge when the middle mouse button or Space is pressed, then counts
 * the remaining time down each frame. It eases the object's width in and out, and it updates the
 * player UI bar.
 */
using UnityEngine;

public class AbilityController : MonoBehaviour
{
    public float maxability;
    public float ability;
    public bool abilityf;
    public float maxtime;
    public float time;
    public float efecth;
    public float efectw;
    public float accelerationtime;
    public int abilitycnts;
    GameObject player;
    SeDirector SE;
    void Start()
    {
        player = GameObject.Find("Player");    
        SE =  GameObject.Find("SeDirector").GetComponent<SeDirector>();
    }

    void Update()
    {
        if (!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef) return;
        if (Input.GetMouseButtonDown(2) || Input.GetKeyDown(KeyCode.Space)) {
            // The ability only fires when the charge is full. Firing empties the charge and starts
            // the timer at maxtime.
            if (ability >= maxability) {
                ability = 0;
                time = maxtime;
                abilityf = true;
                abilitycnts += 1;
                SE.abilityse();
            }
        }
        GameObject.Find("PlayerUI").GetComponent<PlayerUIController>().abilityredisplay(maxability,ability);
        if (time > 0) {
            // The width follows a downward parabola with its peak efectw at accelerationtime from
            // either end. It is 0 at the first frame and full in the middle. For example, with
            // efectw=2, accelerationtime=0.5, maxtime=3 and time=2.75: a=-8,
            // b+maxtime-accelerationtime=-0.25, so c=-8*0.0625+2=1.5.
            float a = -efectw/(accelerationtime*accelerationtime);
            float b = -time;
            float c;
            if (b < -maxtime + accelerationtime) {
                c = a*(b+maxtime-accelerationtime)*(b+maxtime-accelerationtime)+efectw;
            }
            else if (b > -accelerationtime) {
                c = a*(b+accelerationtime)*(b+accelerationtime)+efectw;
            }
            else {
                c = efectw;
            }
            transform.localScale = new Vector3(c,efecth,1);
            // While active, this shows the remaining time, which replaces the charge shown above.
            GameObject.Find("PlayerUI").GetComponent<PlayerUIController>().abilityredisplay(maxtime,time);
        }
        else {
            abilityf = false;
            transform.localScale = Vector3.zero;
        }
        // The timer keeps decreasing below zero. The time > 0 check treats any value at or below
        // zero as inactive.
        time -= Time.deltaTime;
    }
}
