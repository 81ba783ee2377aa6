using UnityEngine;

/// <summary>
/// displayf is a plain field here. Nothing in this class reads it.
/// </summary>
public class SaveClearPanelController : MonoBehaviour
{
    public bool displayf;
        
    // Start is called before the first frame update
    void Start()
    {
          
    }

    // Update is called once per frame
    void Update()
    {

    }
}
