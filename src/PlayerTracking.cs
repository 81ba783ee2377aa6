using UnityEngine;

/// <summary>
/// Keeps this object on the player's position.
/// </summary>
public class PlayerTracking : MonoBehaviour
{
    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        this.transform.position = player.transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = player.transform.position;
    }
}
