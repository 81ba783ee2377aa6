using UnityEngine;

/// <summary>
/// Spawns menu rays at shorter and shorter intervals in the left part of the screen.
/// </summary>
public class MenuRaygeneratorController : MonoBehaviour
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
        
        
        delta += Time.deltaTime;
        total += Time.deltaTime;

        // The interval goes linearly from maxspan to minspan over 60 seconds and stays at minspan
        // after that.
        span = Mathf.Max(minspan, (minspan - maxspan) / 60 * total + maxspan);
        
        if (delta > span)
        {
            delta = 0;
            
            GameObject ray = Instantiate(RayPrefab);

            float x = Random.Range(-6f, -2f);
            float y = Random.Range(-2f, 2f);
                    
            ray.transform.position = new Vector3(x, y, 0);
        }

    }
}
