/*
 * Keeps one obstacle and its separately spawned effect sprite together, and switches the
 * obstacle's physics with the player's state. Start creates the effect under Stage at the
 * obstacle's scale. Start and Update both copy the obstacle's position and rotation onto the
 * effect. While the player guards outside the ability, the obstacle is dynamic and pushed away
 * from the player. While the player is not guarding, it is static. Whenever GameDirector reports
 * the game stopped, it is dynamic. When ObustacleGenerator picks this obstacle's row, the obstacle
 * lights its effect and tags itself Recovery for PlayerController to collect.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
    public float vecsize;
    
    private Rigidbody2D rgbody;
    
    private bool guardf;
    
    private Vector3 playerPos;

    
    public GameObject efectPrefab;
    
    
    private float rdelta;

    public float RecoveryRimit;

    public GameObject efect;

    public int number;
    
    // Start is called before the first frame update
    void Start()
    {
        rgbody = this.GetComponent<Rigidbody2D>();

        efect = Instantiate(efectPrefab);
        efect.transform.parent = GameObject.Find("Stage").transform;

        efect.transform.localScale = this.transform.localScale;
        efect.GetComponent<SpriteRenderer>().sortingOrder = 1;
        
        UnifyTransform();
    }

    // Update is called once per frame
    void Update()
    {

        UnifyTransform();
        
        playerPos = GameObject.Find("Player").transform.position;
        guardf = GameObject.Find("Player").GetComponent<PlayerController>().guardf;

        
        // When guardf is set and the ability is active, the body type is left as it was.
        if (guardf)     
        { if (!GameObject.Find("AbilityEfect").GetComponent<AbilityController>().abilityf)
            {
                rgbody.bodyType = RigidbodyType2D.Dynamic;
                Vector3 d = this.transform.position - playerPos;
                // Force = d·vecsize/|d|³, so its size is vecsize/|d|², an inverse-square push away
                // from the player. If the obstacle sits exactly on the player this divides by
                // zero.
                rgbody.AddForce(d * vecsize / (d.magnitude * d.magnitude * d.magnitude));
            }
        }
        else
        {
            rgbody.bodyType = RigidbodyType2D.Static;
        }

        if (!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef)
        {
            rgbody.bodyType = RigidbodyType2D.Dynamic;
        }
        
        
        // Writing -1 ends the match for every other obstacle, so only the first obstacle of that
        // row to update is tagged. The -1 also holds the generator's timer at zero until the
        // player collects the recovery.
        if (GameObject.Find("ObstacleGenerator").GetComponent<ObustacleGenerator>().RecoveryNumber == number)
        {
            efect.GetComponent<Animator>().enabled = true;
            this.tag = "Recovery";
            GameObject.Find("ObstacleGenerator").GetComponent<ObustacleGenerator>().RecoveryNumber = -1;
        }
    }


    void UnifyTransform()
    {
        efect.transform.position = this.transform.position;
        efect.transform.rotation = this.transform.rotation;
    }
    
    
}
