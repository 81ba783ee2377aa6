/*
 * Moves the menu player with the mouse: it pushes sideways toward the cursor each frame and
 * launches toward it on a left click. Any trigger contact either knocks it back and costs HP, or,
 * while guardf is set, counts as a guarded hit.
 */
using UnityEngine;

public class MenuPlayerScript : MonoBehaviour
{
    Rigidbody2D rigit2D;
    public GameObject RecoveryEfect;

    public float xforce;
    public float xforcemin;
    public float maxspeed;
    public float clickforce;
    public int jumpn;
    public float angularv;
    public bool guardf;
    public float damageimpact;
    public int maxHP;
    public int HP;
    public int guardsuccessmax;

    public float pmaxspeed; //AchievementsControll
    public int jumpcnts;
    public int guardcnts;
    public int recoverycnts;
    public int continuousjump;
    public int continuousjumpcnts;
    public int damagecnts;
    int guardsuccess;
    int jumpcnt;
    void Start()
    {
        Application.targetFrameRate = 60;
        rigit2D = GetComponent<Rigidbody2D>();
        HP = maxHP;
    }

    // Update is called once per frame
    [System.Obsolete]
    void Update()
    {
        
        Vector2 sposi =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 posi = sposi;
        Vector2 posii = this.transform.position;
        posi -= posii;
        posi.y = 0;
        // The push is a fixed xforce toward the cursor once the cursor is more than xforcemin
        // away. It is added only below maxspeed or against the current motion, so it can brake but
        // never exceed the cap.
        if(Mathf.Abs(posi.x) > xforcemin){
            posi.x = xforce*Mathf.Sign(posi.x);
            if(Mathf.Abs(rigit2D.velocity.x) < maxspeed || Mathf.Sign(rigit2D.velocity.x) != Mathf.Sign(posi.x)){
                rigit2D.AddForce(posi);
            }
        }
        // jumpcnt limits launches to jumpn until the next collision or trigger hit. The launch
        // replaces the velocity with the unit vector toward the cursor times clickforce.
        if(Input.GetMouseButtonDown(0) && jumpcnt < jumpn){
            jumpcnt++;
            Vector2 vec = sposi - posii;
            vec /= vec.magnitude;
            vec *= clickforce;
            rigit2D.AddTorque(angularv*Mathf.Sign(vec.x) * -1);
            rigit2D.velocity = vec;

            jumpcnts++; //AchievementsSave
            continuousjump++;
            continuousjumpcnts = Mathf.Max(continuousjumpcnts,continuousjump);
        }
    }
    void OnCollisionEnter2D(Collision2D collision){
        jumpcnt = 0;
    }

    void OnTriggerEnter2D(Collider2D collision){
        if(!guardf){
            Vector2 vec1 = GameObject.Find("RayGenerator").GetComponent<MenuRaygeneratorController>().RayExpantion.transform.position;
            Vector2 vec2 = transform.position;
            // The knockback points from the RayExpantion object to the player and is scaled to
            // damageimpact.
            Vector2 vec= vec2 - vec1;
            vec /= vec.magnitude;
            vec *= damageimpact;
            rigit2D.AddForce(vec);
            GameObject.Find("DamageEfect").GetComponent<ParticleSystem>().Play();
            HP--;
            jumpcnt = 0;
            guardsuccess = 0;

            damagecnts++; //AchievementsSave
        }
        else{


            GameObject.Find("GuardEfect").GetComponent<ParticleSystem>().Play();

            jumpcnt = 0;
            guardsuccess++;
            guardsuccessmax = Mathf.Max(guardsuccessmax,guardsuccess);

            guardcnts++; //AchievementsSave
        }
    }
}
