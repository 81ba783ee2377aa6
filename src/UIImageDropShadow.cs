using UnityEngine;
using UnityEngine.UI;

public class UIImageDropShadow : MonoBehaviour
{
    public Vector3 slippage;
    public Color shadowcolor;
    public string ParentName;

    private GameObject copy;
    void Start()
    {
        copy = Instantiate(gameObject);
        // Keeps the clone from making its own shadow.
        copy.GetComponent<UIImageDropShadow>().enabled = false;
        copy.transform.parent = GameObject.Find(ParentName).transform;
        copy.GetComponent<Image>().color = shadowcolor;
        copy.transform.position = transform.position + slippage;
        // First sibling under the parent makes the shadow render before, and so beneath, the
        // original image.
        copy.transform.SetAsFirstSibling();

        if (copy.GetComponent<Animator>()) copy.GetComponent<Animator>().enabled = false;
        if (copy.GetComponent<EscButton>()) copy.GetComponent<EscButton>().enabled = false;
        if (copy.GetComponent<AchievementsTextController>()) copy.GetComponent<AchievementsTextController>().enabled = false;

        // Child objects are removed so text or icons do not appear twice in the shadow.
        for(int i = 0;i < copy.transform.childCount;i++) Destroy(copy.transform.GetChild(i).gameObject);
    }

    void Update()
    {
        copy.transform.position = transform.position + slippage;
        copy.transform.localScale = transform.localScale;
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
