/*
 * Scrolls a horizontal row of list items by mouse drag and keeps a Scrollbar in step. A press
 * above nonresponsiveY starts a drag. While the button is held, the list follows the mouse
 * horizontally, and its offset from the start is turned into a 0 to 1 scrollbar value. Scroll then
 * repositions the list from that value, which keeps it within range.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollebarController : MonoBehaviour
{
    public GameObject ScrollList;
    public float width;
    public float nonresponsiveY;
    public Scrollbar scroll;
    
    bool pushf;

    Vector3 mousestart;

    Vector3 liststart;

    float startx;
    float goalx;
    float length;
    
    // Start is called before the first frame update
    void Start()
    {
        startx = ScrollList.GetComponent<RectTransform>().position.x;
        
        goalx = width * ScrollList.transform.childCount;
        length = goalx - startx;
    }

     void Update()
     {
        if (Input.GetMouseButtonDown(0) && Input.mousePosition.y > nonresponsiveY)
        {
            mousestart = Input.mousePosition;
            liststart = ScrollList.GetComponent<RectTransform>().position;

            pushf = true;
        }

        if (Input.GetMouseButton(0) && pushf)
        {
            Vector3 moved = Input.mousePosition;

            
            moved -= mousestart;
            moved.y = 0;

            ScrollList.GetComponent<RectTransform>().position = liststart + moved;
            
            
            // Example: startx 100, width 200 and 5 children give length 900. A list at x -350
            // gives 0.5, and Scroll leaves it at -350. A list at x 150 clamps to 0 and snaps back
            // to 100.
            float v = (ScrollList.GetComponent<RectTransform>().position.x - startx) / (-length);
            if (v < 0)
            {
                v = 0;
            } else if (v > 1)
            {
                v = 1;
            }
            scroll.value = v;
            Scroll(scroll);
        }
        else
        {
            pushf = false;
        }
     }


     public void Scroll(Scrollbar scrollb)
     {
         float v = scrollb.value;

         Vector3 p = ScrollList.GetComponent<RectTransform>().position;

         p.x = startx - length * v;

         ScrollList.GetComponent<RectTransform>().position = p;
     }

     
}
