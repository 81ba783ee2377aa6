/*
 * Slides a UI element between two world-space points, converting through the main camera every
 * frame. Raising startmovef eases it in from startpos to endpos over fadetime seconds. Raising
 * endmovef eases it from wherever it currently is back to startpos. Update compares each flag with
 * its value from the previous frame, so any change, whether made from outside or by the code
 * clearing the flag on arrival, restarts the shared timer.
 */
using UnityEngine;

public class MoveOffScreen : MonoBehaviour
{
    
    public Vector2 startpos;

    public Vector2 endpos;

    public bool startmovef; 
    public bool endmovef;

    public float fadetime;

    private bool pstartmovef;
    private bool pendmovef;

    private float delta;

    private Vector2 thispos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (startmovef != pstartmovef)
        {
            delta = 0;
        }

        if (endmovef != pendmovef)
        {
            delta = 0;
            thispos = Camera.main.ScreenToWorldPoint(GetComponent<RectTransform>().position);
        }
        
        pstartmovef = startmovef;
        pendmovef = endmovef;
        
        
        delta += Time.deltaTime;

        if (startmovef)
        {
            float t = delta;

            // This is an ease-out curve: it equals startpos at t 0 and endpos at t fadetime,
            // slowing as it nears the end.
            Vector2 v = (startpos - endpos) / (fadetime * fadetime) * (t - fadetime) * (t - fadetime) + endpos;

            GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(v);
            
            if (delta >= fadetime)
            {
                startmovef = false;
                GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(endpos);
            }
        }
        if (endmovef)
        {
            float t = delta;

            // This is an ease-in curve from the position captured when endmovef changed, reaching
            // startpos at fadetime.
            Vector2 v = (startpos - thispos) / (fadetime * fadetime) * (t) * (t) + thispos;

            GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(v);
            
            if (delta >= fadetime)
            {
                endmovef = false;
                GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(startpos);
            }
        }
        
    }
}
