/*
 * Menu version of the guard timer. It uses the same guardtime countdown and guardblank cooldown,
 * but it always runs, sets MenuPlayerScript.guardf instead, and has no gauge or sound.
 */
using UnityEngine;

public class MenuGuardController : MonoBehaviour
{
    public float guardframe;
    public float guardblank;
    public float guardtime;
    Color origincolor;
    // Start is called before the first frame update
    void Start()
    {
        origincolor = GetComponent<SpriteRenderer>().color;
    }

    // Update is called once per frame
    void Update()
    {
        if(guardtime > 0f){
            GetComponent<SpriteRenderer>().color = Color.yellow;
            GameObject.Find("Player").GetComponent<MenuPlayerScript>().guardf = true;
        }
        else{
            GetComponent<SpriteRenderer>().color = origincolor;
            GameObject.Find("Player").GetComponent<MenuPlayerScript>().guardf = false;
        }
        // A press counts only after guardtime has fallen below -guardblank.
        if(Input.GetMouseButtonDown(1) && -guardtime > guardblank){
            guardtime = guardframe;
        }
        guardtime -= Time.deltaTime;
    }
}
