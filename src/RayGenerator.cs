/*
 * Spawns rays at random stage points while the game runs, at an interval that shrinks by (maxspan
 * - minspan)/60 for each second played. While the ability is active, the timer keeps running and
 * nothing spawns, so a ray appears on the first frame after the ability ends.
 */
using UnityEngine;

public class RayGenerator : MonoBehaviour
{
    
    public GameObject RayPrefab;
    
    
    public GameObject RayExpantion;

    public float maxspan;

    public float minspan;
    
    private float span;
    private float total;
    private float delta;

    // Update is called once per frame
    void Update()
    {


        
        if (!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef)
        {
            return;
        }
        
        delta += Time.deltaTime;
        total += Time.deltaTime;

        // The interval has no floor. With maxspan 2 and minspan 1 it reaches 0 at 120 s, and after
        // that a ray spawns every frame.
        span = (minspan - maxspan) / 60 * total + maxspan;
        if (delta > span)
        {
            if (!GameObject.Find("AbilityEfect").GetComponent<AbilityController>().abilityf)
            {
                delta = 0;

                GameObject ray = Instantiate(RayPrefab);

                float x = Random.Range(-9.5f, 9.5f);
                float y = Random.Range(-4.5f, 4.5f);

                ray.transform.position = new Vector3(x, y, 0);
            }

        }
    }
}
