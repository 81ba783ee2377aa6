/*
 * Moves the player and keeps its counters while GameDirector reports the game running. Each frame
 * it pushes the player horizontally toward the mouse. On a click with jumps left, it launches the
 * player straight at the mouse. Touching any collider refills the jumps, and touching an obstacle
 * tagged Recovery heals the player and hands the recovery cycle back to the generator. Entering a
 * trigger has two outcomes. Without guardf it costs 1 HP and knocks the player back from the ray
 * RayGenerator last recorded. With guardf it adds to the ability value of AbilityEfect instead.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rigit2D;

    public float xforce;

    public float xforcemin;
    
    public float maxspeed;
    public float pmaxspeed;

    public float clickforce;

    public int jumpn;

    public float angularv;

    public bool guardf;

    public float damageimpact;

    public int maxHP;
    public int HP;
    public float HP1sec;

    int guardsuccess;

    public int guardsuccessmax;

    public GameObject RecoveryEfect;

    private int jumpcnt;
    private SaveData save;
    
    private SeDirector SE;

    //計測
    public int jumpcnts;
    public int guardcnts;
    public int recoverycnts;
    public int continuousjump;
    public int continuousjumpcnts;
    public int damagecnts;
    public int raycnts;
    SaveManager manager = new SaveManager();

    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        
        rigit2D = this.GetComponent<Rigidbody2D>();

        HP = maxHP;

        save = GameObject.Find("GameDirector").GetComponent<GameDirector>().save;
        
        SE = GameObject.Find("SeDirector").GetComponent<SeDirector>();
    }

    // Update is called once per frame
    [System.Obsolete]
    void Update()
    {

        if (!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef)
        {
            this.GetComponent<ParticleSystem>().Stop();
            return;
        }



        Vector2 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector2 k = mp;

        Vector2 p = this.transform.position;

        k -= p;


        k.y = 0;
        
        if (Mathf.Abs(k.x) > xforcemin)
        {
        k.x = xforce * Mathf.Sign(k.x);

        // Force is withheld only at or above maxspeed in the push's own direction. For example, at
        // velocity +5 with maxspeed 4, a rightward push is skipped but a leftward one applies.
        if (Mathf.Abs(rigit2D.velocity.x) < maxspeed || Mathf.Sign(rigit2D.velocity.x) != Mathf.Sign(k.x))
        {
        rigit2D.AddForce(k);
        }

        }
        
       
        // jumpcnt resets only on contact, a hit or a guard, so jumpn limits the number of launches
        // made in the air.
        if (Input.GetMouseButtonDown(0) && jumpcnt < jumpn)
        { 
            jumpcnt++;

            // The launch replaces the current velocity rather than adding to it, using a unit
            // vector toward the mouse scaled to clickforce. The spin is applied against the
            // launch's horizontal direction.
            Vector2 mpos = mp - p;
            
            mpos /= mpos.magnitude;

            mpos *= clickforce;

            rigit2D.AddTorque(angularv * Mathf.Sign(mpos.x) * -1);

            rigit2D.velocity = mpos;

            jumpcnts++;
            continuousjump++;
            continuousjumpcnts = Mathf.Max(continuousjumpcnts, continuousjump);

            SE.jumpse();
        }


        // Trail lifetime grows with speed: 0.5 s at rest and 3.5 s at speed 6.
        float lifetime = 0.5f * rigit2D.velocity.magnitude + 0.5f;

        
        this.GetComponent<ParticleSystem>().startLifetime = lifetime;

        if (jumpcnt >= jumpn)
        {
            this.GetComponent<ParticleSystem>().Stop();
        }


        pmaxspeed = Mathf.Max(pmaxspeed, rigit2D.velocity.magnitude);

        if (this.HP == 1)
        {
            HP1sec += Time.deltaTime;
        }


    }
    
   
    



    private void OnCollisionStay2D(Collision2D collision)
    {
        // This runs every physics step while the player touches anything, so the jump count and
        // the current jump streak stay reset for as long as contact lasts.
        jumpcnt = 0;
        this.GetComponent<ParticleSystem>().Play();
        continuousjump = 0;
        
        if (collision.gameObject.tag == "Recovery")
        {
            // Untagging first makes a lingering contact heal only once. Setting RecoveryNumber to
            // -2 lets the generator resume counting toward its next pick.
            collision.gameObject.tag = "Untagged";
            GameObject.Find("ObstacleGenerator").GetComponent<ObustacleGenerator>().RecoveryNumber = -2;

            GameObject e = collision.gameObject.GetComponent<ObstacleController>().efect;
            e.GetComponent<Animator>().enabled = false;

            Color ecolor = e.gameObject.GetComponent<SpriteRenderer>().color;
            ecolor.a = 0;
            e.gameObject.GetComponent<SpriteRenderer>().color = ecolor;
            
            // Heals maxHP/5 using integer division, capped at maxHP. With maxHP 12 this adds 2;
            // with maxHP 4 it adds 0.
            HP = Mathf.Min(HP + maxHP/5, maxHP);
            GameObject.Find("PlayerUI").GetComponent<PlayerUIController>().HPredisplay();
            
            recoverycnts++;
            RecoveryEfect.gameObject.SetActive(true);
            RecoveryEfect.GetComponent<ParticleSystem>().Play();
            SE.recoveryse();


            GameObject.Find("GameDirector").GetComponent<GameDirector>().deadsushant();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (!guardf)
        {
            // The knockback points away from whichever ray last registered in RayGenerator, not
            // from the collider entered, and its length is damageimpact.
            Vector2 gp = GameObject.Find("RayGenerator").GetComponent<RayGenerator>().RayExpantion.transform.position;

            Vector2 pp = this.transform.position;

            Vector2 dif = pp - gp;

            dif = dif / dif.magnitude;

            dif *= damageimpact;

            rigit2D.AddForce(dif);
            
            GameObject.Find("DamageEfect").GetComponent<ParticleSystem>().Play();

            GameObject.Find("Main Camera").GetComponent<CamaeraController>().vibration(dif/damageimpact, 0.8f);
            
            
            HP -= 1;
            jumpcnt = 0;
            this.GetComponent<ParticleSystem>().Play();

            GameObject.Find("PlayerUI").GetComponent<PlayerUIController>().HPredisplay();


            guardsuccess = 0;
            damagecnts++;

            GameObject.Find("GameDirector").GetComponent<GameDirector>().overkill();
            SE.damagese();

        }
        else
        {
            GameObject.Find("GuardEfect").GetComponent<ParticleSystem>().Play();

            float W = this.GetComponent<GuardController>().guardframe;
            float T = this.GetComponent<GuardController>().guardtime;
            // Adds guardtime divided by guardframe, clamped so it is never negative. For example,
            // guardframe 10 and guardtime 4 add 0.4, and a negative guardtime adds 0.
            GameObject.Find("AbilityEfect").GetComponent<AbilityController>().ability += Mathf.Max(0, (T / W));
            this.GetComponent<GuardController>().guardtime = -W;
            jumpcnt = 0;
            this.GetComponent<ParticleSystem>().Play();




            guardsuccess++;
            guardsuccessmax = Mathf.Max(guardsuccessmax, guardsuccess);
            
            guardcnts++;
            SE.guardse();
        }

    }

}
