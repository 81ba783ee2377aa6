/*
 * Keeps one sound-effect player alive across scene loads and plays any of eleven clips as a
 * one-shot on a shared AudioSource, each scaled by its own multiplier. Start removes a duplicate
 * when more than one object tagged SE exists, keeps the object through scene loads and caches the
 * AudioSource that every play method uses, so those methods rely on Start having run.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SeDirector : MonoBehaviour
{
    /// <summary>
    /// Each clip is paired with the float after it, the multiplier its play method applies.
    /// </summary>
    public AudioClip pushSE;
    public float pushk;
    public AudioClip achievementsSE;
    public float achievementsk;
    public AudioClip guardSE;
    public float guardk;
    public AudioClip guarddeplaymentSE;
    public float guarddeplaymentk;
    public AudioClip recoverySE;
    public float recoveryk;
    public AudioClip collisionSE;
    public float collisionk;
    public AudioClip damageSE;
    public float damagek;
    public AudioClip jumpSE;
    public float jumpk;
    public AudioClip abilitySE;
    public float abilityk;
    public AudioClip raygenerationSE;
    public float raygenerationk;
    public AudioClip raylaunchSE;
    public float raylaunchk;

    /// <summary>
    /// Set in Start; a play method called before then has no source to use.
    /// </summary>
    private AudioSource aud;

    // Start is called before the first frame update
    void Start()
    {
        // 複数生成されていたら自分を破棄
        GameObject[] obj = GameObject.FindGameObjectsWithTag("SE");
        if (obj.Length > 1)
        {
            // Destroy takes effect at the end of the frame, so the two lines below still run on
            // the duplicate.
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this);
        aud = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void pushse()
    {         
        // PlayOneShot applies this scale on top of the source's own volume, so the volume counts
        // twice: at volume 0.5 and pushk 0.8, u is 0.4 and the clip plays at 0.2 of full level.
        float u = aud.volume * pushk;
        aud.PlayOneShot(pushSE,u);
    }
    public void achievementsse()
    {
        float u = aud.volume * achievementsk;
        aud.PlayOneShot(achievementsSE,u);
    }
    public void guardse()
    {
        float u = aud.volume * guardk;
        aud.PlayOneShot(guardSE,u);
    }
    public void guarddeplaymentse()
    {
        float u = aud.volume * guarddeplaymentk;
        aud.PlayOneShot(guarddeplaymentSE, u);
    }
    public void recoveryse()
    {
        float u = aud.volume * recoveryk;
        aud.PlayOneShot(recoverySE, u);
    }
    public void collisionse()
    {
        float u = aud.volume * collisionk;
        aud.PlayOneShot(collisionSE, u);
    }
    public void damagese()
    {
        float u = aud.volume * damagek;
        aud.PlayOneShot(damageSE, u);
    }
    public void jumpse()
    {
        float u = aud.volume * jumpk;
        aud.PlayOneShot(jumpSE, u);
    }
    public void abilityse()
    {
        float u = aud.volume * abilityk;
        aud.PlayOneShot(abilitySE, u);
    }
    public void raygenerationse()
    {
        float u = aud.volume * raygenerationk;
        aud.PlayOneShot(raygenerationSE, u);
    }
    public void raylaunchse()
    {
        float u = aud.volume * raylaunchk;
        aud.PlayOneShot(raylaunchSE, u);
    }

}
