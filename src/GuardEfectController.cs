/*
 * Keeps a guard effect on the player that starts at its own scale when a guard begins and shrinks
 * to the player's x scale as the guard runs out.
 */
using UnityEngine;

public class GuardEfectController : MonoBehaviour
{


    GameObject player;
    Vector2 originscale;
    // Start is called before the first frame update
    void Start()
    {
        originscale = transform.localScale;
        player = GameObject.Find("Player");

        transform.position = player.transform.position;
        transform.rotation = player.transform.rotation;
        GetComponent<ParticleSystem>().Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if(!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef){
            // Sends the effect away while play is stopped.
            gameObject.transform.position = new Vector3(5000f, 5000f, 0f);
            return;
        }


        transform.position = player.transform.position;
        transform.rotation = player.transform.rotation;    

        float guardframe = GameObject.Find("Player").GetComponent<GuardController>().guardframe;
        float time = Mathf.Min(0f, -GameObject.Find("Player").GetComponent<GuardController>().guardtime);

        // time is -guardtime during a guard and 0 otherwise. With original scale 2, player scale
        // 1, guardframe 0.5 and guardtime 0.25: w = 1 + 1 × 0.0625 / 0.25 = 1.25.
        float w = ((originscale.x - player.transform.localScale.x) /(guardframe * guardframe)) * time * time +  player.transform.localScale.x;

        transform.localScale = Vector2.one * w;
    }
}
