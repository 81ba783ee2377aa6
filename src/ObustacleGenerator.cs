/*
 * Lays out obstacles once on a grid.y by grid.x grid covering world x -9.5 to 9.5 and y -4.5 to
 * 4.5, and then keeps choosing recovery rows. Start marks up to quantity free cells, keeping the
 * middle of row 0 (the lowest row) clear. It then spawns one obstacle per marked cell, with random
 * placement, size and rotation, and tags each obstacle with its row index. Update picks a row
 * every RecoveryRimit seconds, and obstacles in that row claim it.
 */
using UnityEngine;

public class ObustacleGenerator : MonoBehaviour
{
    
    public GameObject ObstaclePrefab;
    
    public int quantity;

    public Vector2 grid;//(x列, y行)

    /// <summary>
    /// -2 means no pick is pending. -1 means an obstacle has claimed the pick and awaits pickup. A
    /// row index means a pick is waiting to be claimed.
    /// </summary>
    public int RecoveryNumber = -2;


    public float minsize;

    private float delta;
    public float RecoveryRimit;
    
    // Start is called before the first frame update
    void Start()
    {
        bool[,] bar = new bool[(int)grid.y,(int)grid.x];
        
        
        for (int i = 0; i < (int)grid.y; i++)
        {
            for (int j = 0; j < (int)grid.x; j++)
            {
                bar[i, j] = false;
            }
        }

        // Reserves the centre of row 0 during placement: columns 2 and 3 when grid.x is 6, column
        // 2 when grid.x is 5.
        if ((int) grid.x % 2 == 0)
        {
            bar[0, (int) grid.x / 2] = true;
            bar[0, (int) grid.x / 2-1] = true;
        }
        else
        {
            bar[0, (int) grid.x / 2] = true;
        }
        
        
        for (int i = 0; i < quantity; i++)
        {
            int x = Random.Range(0, (int)grid.x-1);
            int y = Random.Range(0, (int)grid.y-1);

            // Starting cells never land in the last column or row, because the int overload
            // excludes its upper bound. This probe steps right, wrapping to the next row and from
            // the last row back to row 0, for at most one full pass. On a full grid the cell is
            // already marked, so the extra iterations add nothing.
            for (int j = 0; bar[y, x] && j <= (int)grid.x * (int)grid.y; j++)
            {
                x = (x + 1) % (int) grid.x;
                if (x == 0)
                {
                    y = (y + 1) % (int) grid.y;
                }
            }
            
            

            bar[y, x] = true;
        }
        
        
        if ((int) grid.x % 2 == 0)
        {
            bar[0, (int) grid.x / 2] = false;
            bar[0, (int) grid.x / 2-1] = false;
        }
        else
        {
            bar[0, (int) grid.x / 2] = false;
        }

        for (int i = 0; i < (int)grid.y; i++)
        {
            for (int j = 0; j < (int)grid.x; j++)
            {
                if (bar[i, j])
                {
                    GameObject obstacle = Instantiate(ObstaclePrefab);
                    
                    obstacle.transform.parent = GameObject.Find("Stage").transform;
                    
                    // Each cell is 19/grid.x by 9/grid.y world units. With grid.x 4, column 1
                    // draws x from -4.75 to 0.
                    float x = Random.Range(j * 19 / grid.x - 9.5f, (j + 1) * 19 / grid.x - 9.5f);
                    float y = Random.Range(i * 9 / grid.y - 4.5f, (i + 1) * 9 / grid.y - 4.5f);
                        
                    obstacle.transform.position = new Vector3(x,y,0);

                    x = Random.Range(minsize, 19 / grid.x);
                    y = Random.Range(minsize, 9 / grid.y);
                        
                    obstacle.transform.localScale = new Vector3(x,y,0);
                        
                    // Both arguments are int, so the angle is a whole number of degrees from 0 to
                    // 179.
                    x = Random.Range(0, 180);
                        
                    obstacle.transform.Rotate(new Vector3(0,0,x));
                        
                    obstacle.GetComponent<ObstacleController>().number = i;
                }
                
            }
        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        delta += Time.deltaTime;

        if (delta > RecoveryRimit)
        {
            // Picks a row, as obstacles hold their row index.
            RecoveryNumber = Random.Range(0, (int)grid.y);
            delta = 0;
        }

        // Holding delta at zero makes the next countdown start only after the player collects the
        // recovery. A picked row with no obstacles stays unclaimed and is replaced after another
        // RecoveryRimit.
        if (RecoveryNumber == -1)
        {
            delta = 0;
        }
    }
}
