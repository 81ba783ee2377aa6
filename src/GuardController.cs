/*
 * Runs the player's guard while gamef is set. guardtime counts down each frame: it is positive
 * during a guard, which turns the sprite yellow and sets PlayerController.guardf, and negative
 * afterwards as cooldown. The guard gauge shows only while a new guard is allowed.
 */
using UnityEngine;

public class GuardController : MonoBehaviour
{
    public float guardframe;
    public float guardblank;
    public float guardtime;
    GameObject guardUI;
    Color origincolor;

    //SE
    SeDirector SE;
    

    // Start is called before the first frame update
    void Start()
    {
        origincolor = GetComponent<SpriteRenderer>().color;
        guardUI = GameObject.Find("GuardGuage");

        SE = GameObject.Find("SeDirector").GetComponent<SeDirector>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef){
            return;
        }

        if(guardtime > 0f){
            GetComponent<SpriteRenderer>().color = Color.yellow;
            GameObject.Find("Player").GetComponent<PlayerController>().guardf = true;
        }
        else{
            GetComponent<SpriteRenderer>().color = origincolor;
            GameObject.Find("Player").GetComponent<PlayerController>().guardf = false;
        }
        // A right click works only once guardtime is below -guardblank. For example, with
        // guardframe 0.3 and guardblank 1, the next guard becomes possible 1.3 s after the last
        // press.
        if(Input.GetMouseButtonDown(1) && -guardtime > guardblank){
            guardtime = guardframe;
            SE.guarddeplaymentse();
        }
        guardtime -= Time.deltaTime;

        if(-guardtime > guardblank){
            guardUI.SetActive(true);
        }
        else{
            guardUI.SetActive(false);
        }

    }

    void OnCollisionEnter2D(Collision2D collision){
    }
    void OnCollisionStay2D(Collision2D collision){
    }
}
