/*
 * Keeps the player's HP and ability gauges at relativePosition from the player's screen position.
 * Whenever GameDirector reports the game stopped, it moves them to (5000, 5000). The gauges are
 * redrawn only when other code calls HPredisplay or abilityredisplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIController : MonoBehaviour
{
    private GameObject player;

    private GameObject HPgauge;
    
    private GameObject abilitygauge;
    public Vector2 relativePosition;
    Color AbilityOriginColor;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");

        HPgauge = GameObject.Find("HPgauge");

        abilitygauge = GameObject.Find("AbilityGauge");

        AbilityOriginColor = abilitygauge.GetComponent<Image>().color;


    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pp = player.transform.position;


       Vector2 ui = Camera.main.WorldToScreenPoint(pp);

        this.transform.position = ui + relativePosition;

        if (!GameObject.Find("GameDirector").GetComponent<GameDirector>().gamef)
        {
            this.gameObject.transform.position = new Vector3(5000, 5000, 0);
        }
        
    }

    public void HPredisplay()
    {
        float maxHP = player.GetComponent<PlayerController>().maxHP;
        float HP = player.GetComponent<PlayerController>().HP;
       // Both values are read as float, so HP 3 of 5 fills 0.6 rather than truncating to 0.
       HPgauge.GetComponent<Image>().fillAmount = HP / maxHP;

    }

    public void abilityredisplay(float maxability, float ability)
    {
        
        float a = ability /maxability;

        abilitygauge.GetComponent<Image>().fillAmount = a;

        // A full gauge runs its Animator. Below full, the Animator stops and the colour read in
        // Start is restored.
        if (a >= 1)
        {
            
            abilitygauge.GetComponent<Animator>().enabled = true;
            
        }
        else
        {
            abilitygauge.GetComponent<Animator>().enabled = false;
            abilitygauge.GetComponent<Image>().color = AbilityOriginColor;
        }
       
    }
}
