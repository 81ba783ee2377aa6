/*
 * Gives a sprite a drop shadow by cloning its whole GameObject once, tinting the clone, moving it
 * under a named parent at an offset, then turning off its animation, particles, physics, collider
 * and listed controllers so it only draws. Each frame the clone follows the original's position,
 * scale and rotation.
 */
using UnityEngine;

public class SpriteDropShadow : MonoBehaviour
{
    [SerializeField]
    string ParentName = "SpriteShadow";
    public Vector3 slippage;
    public Color shadowcolor;

    private Sprite sprite;
    private GameObject copy;
    void Start()
    {
        // The clone carries this script too; disabling it before its Start runs stops the clone
        // from making a shadow of its own.
        copy = Instantiate(gameObject);
        copy.GetComponent<SpriteDropShadow>().enabled = false;
        // Needs an active object with this name in the scene.
        copy.transform.parent = GameObject.Find(ParentName).transform;
        copy.GetComponent<SpriteRenderer>().color = shadowcolor;
        copy.transform.position = transform.position + slippage;
        copy.transform.SetAsFirstSibling();
        // Order 0 puts the shadow behind sprites with a higher order on the same sorting layer.
        copy.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;

        if (copy.GetComponent<Animator>()) copy.GetComponent<Animator>().enabled = false;
        if (copy.GetComponent<ParticleSystem>()) copy.GetComponent<ParticleSystem>().enableEmission = false;
        if (copy.GetComponent<Rigidbody2D>()) copy.GetComponent<Rigidbody2D>().simulated = false;
        if (copy.GetComponent<BoxCollider2D>()) copy.GetComponent<BoxCollider2D>().enabled = false;
        if (copy.GetComponent<PlayerController>()) copy.GetComponent<PlayerController>().enabled = false;
        if (copy.GetComponent<GuardController>()) copy.GetComponent<GuardController>().enabled = false;
        if (copy.GetComponent<ObstacleController>()) copy.GetComponent<ObstacleController>().enabled = false;

    }
    void Update()
    {
        // The offset is in world space: an original at (2, 1, 0) with slippage (0.1, -0.1, 0) puts
        // the shadow at (2.1, 0.9, 0).
        copy.transform.position = transform.position + slippage;

        // Local scale is copied, so world sizes match only when both parents have the same scale.
        copy.transform.localScale = transform.localScale;
        copy.transform.rotation = transform.rotation;
    }

    // The shadow is shown, hidden and removed with its original. The clone's disabled copy of this
    // script has no shadow of its own, and neither has the original before Start.
    void OnEnable()
    {
        if (copy) copy.SetActive(true);
    }
    void OnDisable()
    {
        if (copy) copy.SetActive(false);
    }
    void OnDestroy()
    {
        if (copy) Destroy(copy);
    }
}
