/*
 * Menu copy of the guard effect. It follows the player and shrinks from its own scale to the
 * player's x scale as guardtime goes from guardframe to 0, with no off-screen parking.
 */
using UnityEngine;

public class MenuGuardEfectController : MonoBehaviour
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

        transform.position = player.transform.position;
        transform.rotation = player.transform.rotation;    

        float guardframe = GameObject.Find("Player").GetComponent<MenuGuardController>().guardframe;
        // Min holds time at 0 after the guard ends, which leaves the effect at the player's scale.
        float time = Mathf.Min(0f, -GameObject.Find("Player").GetComponent<MenuGuardController>().guardtime);

        float w = ((originscale.x - player.transform.localScale.x) /(guardframe * guardframe)) * time * time +  player.transform.localScale.x;

        transform.localScale = Vector2.one * w;
    }
}
