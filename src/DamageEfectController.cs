/*
 * Keeps a particle effect on the player. It matches the player's scale and starts stopped until
 * something plays it.
 */
using UnityEngine;

public class DamageEfectController : MonoBehaviour
{
    GameObject player;
    void Start()
    {
        player = GameObject.Find("Player");
        transform.position = player.transform.position;
        transform.localScale = player.transform.localScale;
        GetComponent<ParticleSystem>().Stop();
    }

    void Update()
    {
        transform.position = player.transform.position;        
    }
}
