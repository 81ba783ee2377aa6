/*
 * Drives one menu-screen ray from spawn to removal. Start turns it so its local Y axis points away
 * from the object named Player and parents it under RayGenerator. Each Update then advances its
 * age and reshapes its width in two timed phases. In the first, half-transparent phase the width
 * narrows to zero. In the second, opaque phase the width jumps to an expanded size and narrows
 * again until maxsec, when the object is destroyed. For its first four Update calls in the second
 * phase, the ray enables a trigger collider and records itself as RayExpantion on RayGenerator's
 * MenuRaygeneratorController.
 */
using UnityEngine;

public class MenuRayController : MonoBehaviour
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
    // Start is called before the first frame update
    void Start()
    {
        scale = this.transform.localScale;

        player = GameObject.Find("Player");

        Vector2 vpp = player.transform.position;

        Vector2 vp = this.transform.position;
        vp -= vpp;

        // Atan2(x, y) gives the angle from the +Y axis; the minus sign makes the ray's local Y axis
        // point away from the player.
        zrotation = Mathf.Atan2(vp.x,vp.y) * Mathf.Rad2Deg * -1;

        Quaternion rotation = Quaternion.AngleAxis(zrotation,Vector3.forward);

        this.transform.rotation = rotation;

        this.transform.parent = GameObject.Find("RayGenerator").transform;
    }

    
    bool explosionf = true;

    int explosionfr = 3;

    // Update is called once per frame
    void Update()
    {
        Color color = this.GetComponent<SpriteRenderer>().color;
        
        
        delta += Time.deltaTime;
        if (delta < maxsec * secratio)
        {
            Vector3 size = scale;
            // This is a parabola that falls from scale.x at age 0 to 0 at age maxsec*secratio. For
            // example, with maxsec 4, secratio 0.25 and scale.x 2, the width at age 0.5 is 1.5.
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

            // The width starts at scale.x*expansion when the first phase ends and falls to 0 at
            // maxsec. With the numbers above and expansion 2, age 2.5 gives 3. A secratio of 1
            // would divide by zero here.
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
               GameObject.Find("RayGenerator").GetComponent<MenuRaygeneratorController>().RayExpantion = this.gameObject;
               explosionf = false;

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
