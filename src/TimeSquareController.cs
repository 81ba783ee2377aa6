using UnityEngine;

public class TimeSquareController : MonoBehaviour
{
    float distance;
    public float maxsec;
    public float time;

    // Start is called before the first frame update
    void Start()
    {
        // The bar travels slightly more than its own height, so it ends fully out of view.
        distance = transform.localScale.y*1.02f;
    }

    // Update is called once per frame
    void Update()
    {
        // Time only accumulates while the game flag is set, so pauses do not move the bar.
        if (!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef) return;
        time += Time.deltaTime;
        Vector2 time_pos = transform.position;
        // After maxsec seconds y reaches -distance; e.g. height 2, maxsec 60 gives about 0.034
        // units per second.
        time_pos.y = -(distance / maxsec) * time;
        transform.position = time_pos;
    }
}
