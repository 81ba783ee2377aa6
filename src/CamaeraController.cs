/*
 * Eases the camera along x toward the player, or toward the origin when the game isn't running. It
 * keeps y at 0 and adds a decaying shake set through vibration.
 */
using UnityEngine;

public class CamaeraController : MonoBehaviour
{
    GameObject player;
    public float vecsize;
    public Vector3 vibrationvec;
    public float vibrationk;
    void Start()
    {
        player = GameObject.Find("Player");
    }

    void Update()
    {
        Vector3 vec = player.transform.position;
        if (!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef) {vec = Vector3.zero;}
        // Each frame covers the vecsize fraction of the remaining x distance. z stays unchanged.
        vec = (vec - transform.position)*vecsize;
        vec.y = 0;
        vec.z = 0;
        transform.position += vec;
        Vector3 posvec = transform.position;
        posvec.y = 0;
        transform.position = posvec;
        transform.position += vibrationvec;
        // The offset flips sign and shrinks each frame. With (0.2,0,0) and k=0.5 it goes 0.2,
        // -0.1, 0.05.
        vibrationvec *= -vibrationk;
    }

    public void vibration(Vector3 vec, float k) {
        vibrationvec = vec;
        vibrationk = k;
    }
}
