/*
 * Runs one gameplay ray through its life. Start turns it so its local Y axis points away from the
 * object named Player and parents it under RayGenerator. Each Update reshapes the ray by age. The
 * width first narrows to zero at half opacity, then jumps to an expanded width at full opacity and
 * narrows again until maxsec, when the ray is destroyed. For four Update calls after the switch,
 * the ray keeps a trigger collider on and records itself as RayGenerator's RayExpantion, which
 * PlayerController uses as its knockback source.
 */
using UnityEngine;

public class RayController : MonoBehaviour
{
    public float maxsec;
    public float secratio;
    public float expansion;
    
    private float delta; 
    
    private float zrotation;

    public float vibrationsize;
    
    public float vibrationn;
    
    private Vector3 scale;

    private GameObject player;

    private SeDirector SE;
    
    // Start is called before the first frame update
    void Start()
    {
        scale = this.transform.localScale;

        player = GameObject.Find("Player");

        Vector2 vpp = player.transform.position;

        Vector2 vp = this.transform.position;
        vp -= vpp;

        zrotation = Mathf.Atan2(vp.x,vp.y) * Mathf.Rad2Deg * -1;

        Quaternion rotation = Quaternion.AngleAxis(zrotation,Vector3.forward);

        this.transform.rotation = rotation;

        this.transform.parent = GameObject.Find("RayGenerator").transform;

        SE = GameObject.Find("SeDirector").GetComponent<SeDirector>();
    }
    
    

    bool explosionf = true;

    int explosionfr = 3;
    
    // Update is called once per frame
    void Update()
    {
        // Age advances only while the game runs and the ability is off. When the game stops, the
        // ray freezes without redrawing. During the ability, it keeps redrawing at a fixed age.
        if (!GameObject.Find("AbilityEfect").GetComponent<AbilityController>().abilityf)
        {
            if (GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef)
            {
                delta += Time.deltaTime;
            }
            else
            {
                return;
            }
        }
        
        
        
        Color color = this.GetComponent<SpriteRenderer>().color;

        
        
        
        // Example with maxsec 2, secratio 0.5, scale.x 1 and expansion 3: the width is 0.75 at age
        // 0.5, switches to 3 at age 1, is 2.25 at 1.5, and reaches 0 at 2.
        if (delta < maxsec * secratio)
        {
            Vector3 size = scale;
            float psize =
                -scale.x / (maxsec * secratio * (maxsec * secratio)) * (delta) * (delta)
                + scale.x;
            size.x = psize;
            
            this.transform.localScale = size;

            color.a = 0.5f;
        }
        else
        {
            Vector3 size = scale;

            float psize = -(scale.x * expansion) / (maxsec * (1 - secratio) * (maxsec * (1 - secratio))) *
                        (delta - maxsec * secratio) * (delta - maxsec * secratio) +
                        scale.x * expansion;

            
            size.x = psize;
            this.transform.localScale = size;
            
            color.a = 1;

            if (explosionfr >=0)
            {
               this.GetComponent<BoxCollider2D>().enabled = true;
               this.GetComponent<BoxCollider2D>().isTrigger = true;
               GameObject.Find("RayGenerator").GetComponent<RayGenerator>().RayExpantion = this.gameObject;
               explosionf = false;

               // On the last of the four collider calls, and only once per ray, it shakes the
               // camera along x, plays the launch sound and adds to the player's ray count.
               if (explosionfr == 0)
               {
                   Vector3 VIBSIZE = new Vector3(vibrationsize, 0, 0);
                   
                   GameObject.Find("Main Camera").GetComponent<CamaeraController>().vibration(VIBSIZE, vibrationn);
                   SE.raylaunchse();
                   GameObject.Find("Player").GetComponent<PlayerController>().raycnts++;
               }

               explosionfr--;
            }
            else
            {
                this.GetComponent<BoxCollider2D>().enabled = false;
                this.GetComponent<BoxCollider2D>().isTrigger = false;
            }
        }



        this.GetComponent<SpriteRenderer>().color = color;

        if (delta > maxsec)
        {
            Destroy(this.gameObject);
        }
        
    }
}
