/*
 * Runs one timed play session and stores its results. Start looks up the scene objects, hides the
 * beam generator and loads the save. Update starts play after one second. It then declares a clear
 * at 60 seconds, or a game over when the player's HP reaches 0, whichever comes first. On the
 * first frame after gamef drops, Update calls AchievementsSave once. That method adds the
 * session's counters from PlayerController and AbilityController into save.playData, runs every
 * achievement check through AchievementsClear, shows how many were newly unlocked and writes the
 * save file.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class GameDirector : MonoBehaviour
{
    //GameStart
    bool gof = true;
    /// <summary>
    /// Set true together with gamef at start. Only the 60-second branch clears it; a game over does
    /// not.
    /// </summary>
    public bool rayf = false;
    /// <summary>
    /// Read by other scripts: steering, guarding, the ability, beams and the gauges run only while
    /// it is set.
    /// </summary>
    public bool gamef = false;
    /// <summary>
    /// Marks that play has begun. Without it, the save condition in Update would already match
    /// during the first second, while gamef is still false.
    /// </summary>
    public bool startf = false;
    /// <summary>
    /// Cached in Start while the object is still active, so the start block can switch it back on
    /// later.
    /// </summary>
    GameObject raygenerator;
    /// <summary>
    /// gameoverf and gameclearf each block the other's branch in Update, so a session ends in
    /// exactly one of the two.
    /// </summary>
    bool gameoverf = false;
    bool gameclearf = false;
    /// <summary>
    /// Set at the end of AchievementsSave. Because gamef stays false on every later frame, this
    /// flag is what keeps the save from repeating.
    /// </summary>
    bool savef = false;
    /// <summary>
    /// Seconds since Start. Passing 1 starts play and reaching 60 ends it with a clear.
    /// </summary>
    float delta = 0f;

    //Save
    SaveManager manager = new SaveManager();
    /// <summary>
    /// Loaded once in Start and written back by AchievementsSave, overkill and deadsushant.
    /// playData holds the counters and achievements/achievementsnew hold the unlock flags, all
    /// indexed through manager's dictionaries.
    /// </summary>
    public SaveData save;
    /// <summary>
    /// Cached once; every check reads the session values from this object's PlayerController and
    /// GuardController.
    /// </summary>
    GameObject player;

    //Achievements
    int truecnt = 0;

    //Sound
    BgmDirector BGM;
    /// <summary>
    /// Used only for the sound that plays when achievements unlock.
    /// </summary>
    SeDirector SE;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden until the start block in Update activates it again.
        raygenerator = GameObject.Find("RayGenerator");
        raygenerator.SetActive(false);

        // Must be loaded before the first AchievementsSave, which indexes into its arrays.
        save = manager.Load();

        player = GameObject.Find("Player");

        BGM = GameObject.Find("BgmDirector").GetComponent<BgmDirector>();
        // Music stays off during the one-second lead-in; playmusic starts it with play.
        BGM.stopmusic();
        SE = GameObject.Find("SeDirector").GetComponent<SeDirector>();
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps counting after the session ends, so the 60-second branch below is reached on every
        // later frame.
        delta += Time.deltaTime;
        if(delta > 1f && gof){
            gof = false;
            // The start banner is sent away in the same frame that beams, steering and gauges are
            // switched on.
            GameObject.Find("Go!!").GetComponent<MoveOffScreen>().endmovef = true;
            raygenerator.SetActive(true);
            rayf = true;
            gamef = true;
            // Clearing savef here lets the session's own AchievementsSave run once play stops.
            savef = false;
            startf = true;

            //BGM
            BGM.playmusic();
        }
        // Reached every frame from 60 seconds on; the gameoverf check keeps a dead player from
        // also clearing, and the gameclearf check makes the clear happen once.
        if(delta >= 60f){
            rayf = false;
            gamef = false;
            if(!gameoverf && !gameclearf){
                gameclearf = true;
                GameObject.Find("GameClearSet").GetComponent<MoveOffScreen>().startmovef = true;
                // Counted in the same frame and before AchievementsSave below, so firstclear,
                // clear100 and clear1000 already see this clear.
                save.playData[manager.playdataDictionary["gameclearcnt"]]++;
                //BGM
                BGM.victorymusic();
            }
        }

        // gameclearf blocks a late death from turning a clear into a game over; gameoverf makes the
        // game over happen once.
        if(GameObject.Find("Player").GetComponent<PlayerController>().HP <= 0 && !gameclearf && !gameoverf){
            GameObject.Find("GameOverSet").GetComponent<MoveOffScreen>().startmovef = true;
            gamef = false;
            // Setting gamef false here is what lets the achievement block below run in this same
            // frame.
            gameoverf = true;
            //BGM
            BGM.downmusic();
        }

        //Achievements;
        if(startf && !savef && !gamef){
            // Reached on the frame play stops, since both ending branches above drop gamef in that
            // frame. savef then stops any second call.
            AchievementsSave();
        }


    }

    /// <summary>
    /// Counters are added before AchievementsClear so the cumulative checks see the new totals. For
    /// example, with playcnt at 99 before this call, it becomes 100 and play100 unlocks in this
    /// pass.
    /// </summary>
    public void AchievementsSave(){
        save.playData[manager.playdataDictionary["playcnt"]]++;
        save.playData[manager.playdataDictionary["recoverycnt"]] += player.GetComponent<PlayerController>().recoverycnts;
        save.playData[manager.playdataDictionary["guardcnt"]] += player.GetComponent<PlayerController>().guardcnts;
        save.playData[manager.playdataDictionary["jumpcnt"]] += player.GetComponent<PlayerController>().jumpcnts;
        save.playData[manager.playdataDictionary["damagecnt"]] += player.GetComponent<PlayerController>().damagecnts;
        save.playData[manager.playdataDictionary["raycnt"]] += player.GetComponent<PlayerController>().raycnts;
        // The ability count comes from the AbilityEfect object, not from the player.
        save.playData[manager.playdataDictionary["abilitycnt"]] += GameObject.Find("AbilityEfect").GetComponent<AbilityController>().abilitycnts;

        // A clear resets the run of consecutive game overs. Any other ending adds one both to that
        // run and to gameovercnt, so the consectivedeath checks can never unlock on a clear.
        if(gameclearf){
            save.playData[manager.playdataDictionary["consecutivegameovercnt"]] = 0f;
        }
        else{
            save.playData[manager.playdataDictionary["consecutivegameovercnt"]]++;
            save.playData[manager.playdataDictionary["gameovercnt"]]++;
        }
        //Achievements
        truecnt = 0;
        // Each check adds one to truecnt only for a flag that was not already set, so truecnt ends
        // as the number of new unlocks in this session.
        AchievementsClear();

        // The button animation, the message with the count and the sound appear only when at least
        // one achievement is new.
        if(truecnt > 0){
            GameObject achievementsbutton = GameObject.Find("AchievementsButton");
            achievementsbutton.GetComponent<Animator>().enabled = true;
            achievementsbutton.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = truecnt.ToString() + "個の実績を解除しました！";
            SE.achievementsse();
        }

        // Written after every flag is set, so one save covers the merged counters and all unlocks.
        manager.Save(save);
        savef = true;
    }
    /// <summary>
    /// Calls every check method once. Each one reads the counters just merged into playData or the
    /// player's values for this session.
    /// </summary>
    void AchievementsClear(){
        firstplay();
        play100();
        firstguard();
        firstability();
        continueguard10();
        continueguard30();
        firstclear();
        clear100();
        firstrecovery();
        recovery100();
        maxspeed();
        unnaturaldeath();
        nonjump();
        nonguard();
        nonrecovery();
        nonability();
        continuousjump4();
        continuousjump7();
        consectivedeath10();
        consectivedeath50();
        gameover10();
        gameover100();
        nodamage();
        damage500();
        damage5000();
        overkill();
        maxhp();
        continueguard70();
        guard1000();
        guard5000();
        deadsushant();
        firsgameover();
        consectivedeath100();
        continuousjump13();
        play1000();
        clear1000();
        gamejump50();
        gamejump100();
        gamejump150();
        maxspeed2();
        jump100();
        jump1000();
        jump5000();
        ability100();
        ability300();
        recovery300();
        damage100();
        gamedamage7();
        gamedamage8();
        gamedamage9();
        gamedamage1();
        ray1200();
        ray2400();
        ray4800();
        untimelydeath();
        HP1();
        antigravity();



    }

    /// <summary>
    /// Shared pattern of every check: look up the flag index, and if the condition holds, count it
    /// and mark it as new only when it was not yet unlocked, then set it. A set flag is never
    /// cleared here.
    /// </summary>
    void firstplay(){
        int key = manager.AchievementsDictionary["firstplay"];
        // playcnt was just incremented, so this holds from the very first save.
        if(save.playData[manager.playdataDictionary["playcnt"]] > 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Cumulative play count of at least 100, including the session just merged.
    /// </summary>
    void play100(){
        int key = manager.AchievementsDictionary["play100"];
        if(save.playData[manager.playdataDictionary["playcnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Same test as play100 with a threshold of 1000.
    /// </summary>
    void play1000(){
        int key = manager.AchievementsDictionary["play1000"];
        if(save.playData[manager.playdataDictionary["playcnt"]] >= 1000){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// True once guardcnt has ever recorded a guarded hit.
    /// </summary>
    void firstguard(){
        int key = manager.AchievementsDictionary["firstguard"];
        if(save.playData[manager.playdataDictionary["guardcnt"]] > 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Cumulative guard total, with thresholds of 1000 here and 5000 in guard5000.
    /// </summary>
    void guard1000(){
        int key = manager.AchievementsDictionary["guard1000"];
        if(save.playData[manager.playdataDictionary["guardcnt"]] >= 1000){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void guard5000(){
        int key = manager.AchievementsDictionary["guard5000"];
        if(save.playData[manager.playdataDictionary["guardcnt"]] >= 5000){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// abilitycnt is fed from the AbilityEfect object's AbilityController in AchievementsSave.
    /// </summary>
    void firstability(){
        int key = manager.AchievementsDictionary["firstability"];
        if(save.playData[manager.playdataDictionary["abilitycnt"]] > 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Cumulative ability uses; ability300 uses the same test with 300.
    /// </summary>
    void ability100(){
        int key = manager.AchievementsDictionary["ability100"];
        if(save.playData[manager.playdataDictionary["abilitycnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void ability300(){
        int key = manager.AchievementsDictionary["ability300"];
        if(save.playData[manager.playdataDictionary["abilitycnt"]] >= 300){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Reads guardsuccessmax straight from PlayerController instead of playData, so only this
    /// session's best streak counts. The thresholds are 10, 30 and 70 across the three checks.
    /// </summary>
    void continueguard10(){
        int key = manager.AchievementsDictionary["continueguard10"];
        if(player.GetComponent<PlayerController>().guardsuccessmax >= 10){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void continueguard30(){
        int key =  manager.AchievementsDictionary["continueguard30"];
        if(player.GetComponent<PlayerController>().guardsuccessmax >= 30){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void continueguard70(){
        int key = manager.AchievementsDictionary["continueguard70"];
        if(player.GetComponent<PlayerController>().guardsuccessmax >= 70){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Holds from the first cleared session on.
    /// </summary>
    void firstclear(){
        int key = manager.AchievementsDictionary["firstclear"];
        if(save.playData[manager.playdataDictionary["gameclearcnt"]] > 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Cumulative clears of 100; clear1000 applies the same test with 1000.
    /// </summary>
    void clear100(){
        int key = manager.AchievementsDictionary["clear100"];
        if(save.playData[manager.playdataDictionary["gameclearcnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void clear1000(){
        int key = manager.AchievementsDictionary["clear1000"];
        if(save.playData[manager.playdataDictionary["gameclearcnt"]] >= 1000){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// True once recoverycnt has recorded any recovery; recovery100 and recovery300 raise the
    /// threshold.
    /// </summary>
    void firstrecovery(){
        int key = manager.AchievementsDictionary["firstrecovery"];
        if(save.playData[manager.playdataDictionary["recoverycnt"]] > 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void recovery100(){
        int key = manager.AchievementsDictionary["recovery100"];
        if(save.playData[manager.playdataDictionary["recoverycnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void recovery300(){
        int key = manager.AchievementsDictionary["recovery300"];
        if(save.playData[manager.playdataDictionary["recoverycnt"]] >= 300){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Compares the player's pmaxspeed with 23. maxspeed2 uses 30, so reaching 30 unlocks both in
    /// one pass.
    /// </summary>
    void maxspeed(){
        int key = manager.AchievementsDictionary["maxspeed"];
        if(player.GetComponent<PlayerController>().pmaxspeed >= 23f){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void maxspeed2(){
        int key = manager.AchievementsDictionary["maxspeed2"];
        if(player.GetComponent<PlayerController>().pmaxspeed >= 30f){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// A game over while guardtime is still positive. GuardController stops counting guardtime down
    /// once gamef is false, so it keeps the value from the last frame it ran.
    /// </summary>
    void unnaturaldeath(){
        int key = manager.AchievementsDictionary["unnaturaldeath"];
        if(gameoverf && player.GetComponent<GuardController>().guardtime > 0f){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Needs a clear and reads only this session's jumpcnts. For example, 150 jumps in a cleared
    /// session unlock 50, 100 and 150 together, adding 3 to truecnt.
    /// </summary>
    void gamejump50(){
        int key = manager.AchievementsDictionary["gamejump50"];
        if(gameclearf && player.GetComponent<PlayerController>().jumpcnts >= 50){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void gamejump100(){
        int key = manager.AchievementsDictionary["gamejump100"];
        if(gameclearf && player.GetComponent<PlayerController>().jumpcnts >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void gamejump150(){
        int key = manager.AchievementsDictionary["gamejump150"];
        if(gameclearf && player.GetComponent<PlayerController>().jumpcnts >= 150){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// A clear with zero jumps in the session; nonguard and nonrecovery follow the same form for
    /// guards and recoveries.
    /// </summary>
    void nonjump(){
        int key = manager.AchievementsDictionary["nonjump"];
        if(gameclearf && player.GetComponent<PlayerController>().jumpcnts == 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Uses the cumulative jumpcnt, unlike the gamejump checks, with thresholds of 100, 1000 and
    /// 5000.
    /// </summary>
    void jump100(){
        int key = manager.AchievementsDictionary["jump100"];
        if(save.playData[manager.playdataDictionary["jumpcnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void jump1000(){
        int key = manager.AchievementsDictionary["jump1000"];
        if(save.playData[manager.playdataDictionary["jumpcnt"]] >= 1000){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void jump5000(){
        int key = manager.AchievementsDictionary["jump5000"];
        if(save.playData[manager.playdataDictionary["jumpcnt"]] >= 5000){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void nonguard(){
        int key = manager.AchievementsDictionary["nonguard"];
        if(gameclearf && player.GetComponent<PlayerController>().guardcnts == 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void nonrecovery(){
        int key = manager.AchievementsDictionary["nonrecovery"];
        if(gameclearf && player.GetComponent<PlayerController>().recoverycnts == 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Finds AbilityEfect again here instead of using a cached reference.
    /// </summary>
    void nonability(){
        int key = manager.AchievementsDictionary["nonability"];
        if(gameclearf && GameObject.Find("AbilityEfect").GetComponent<AbilityController>().abilitycnts == 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Uses the player's continuousjumpcnts, with thresholds of 4, 7 and 13 across three checks.
    /// </summary>
    void continuousjump4(){
        int key = manager.AchievementsDictionary["continuousjump4"];
        if(player.GetComponent<PlayerController>().continuousjumpcnts >= 4){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void continuousjump7(){
        int key = manager.AchievementsDictionary["continuousjump7"];
        if(player.GetComponent<PlayerController>().continuousjumpcnts >= 7){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void continuousjump13(){
        int key = manager.AchievementsDictionary["continuousjump13"];
        if(player.GetComponent<PlayerController>().continuousjumpcnts >= 13){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// For example, with 9 consecutive game overs saved, one more raises the count to 10 in
    /// AchievementsSave and unlocks this check in the same pass.
    /// </summary>
    void consectivedeath10(){
        int key = manager.AchievementsDictionary["consectivedeath10"];
        if(save.playData[manager.playdataDictionary["consecutivegameovercnt"]] >= 10){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void consectivedeath50(){
        int key = manager.AchievementsDictionary["consectivedeath50"];
        if(save.playData[manager.playdataDictionary["consecutivegameovercnt"]] >= 50){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void consectivedeath100(){
        int key = manager.AchievementsDictionary["consectivedeath100"];
        if(save.playData[manager.playdataDictionary["consecutivegameovercnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// gameovercnt counts saved sessions that ended without a clear.
    /// </summary>
    void firsgameover(){
        int key = manager.AchievementsDictionary["firsgameover"];
        if(save.playData[manager.playdataDictionary["gameovercnt"]] >= 1){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void gameover10(){
        int key = manager.AchievementsDictionary["gameover10"];
        if(save.playData[manager.playdataDictionary["gameovercnt"]] >= 10){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void gameover100(){
        int key = manager.AchievementsDictionary["gameover100"];
        if(save.playData[manager.playdataDictionary["gameovercnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Exactly one hit in a cleared session. This is an equality test, unlike the thresholds in
    /// gamedamage7 to 9.
    /// </summary>
    void gamedamage1(){
        int key = manager.AchievementsDictionary["gamedamage1"];
        if(gameclearf && player.GetComponent<PlayerController>().damagecnts == 1){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// A clear with no hits at all in the session.
    /// </summary>
    void nodamage(){
        int key = manager.AchievementsDictionary["nodamage"];
        if(gameclearf && player.GetComponent<PlayerController>().damagecnts == 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// A clear with 9 hits satisfies gamedamage7, 8 and 9 together.
    /// </summary>
    void gamedamage7(){
        int key = manager.AchievementsDictionary["gamedamage7"];
        if(gameclearf && player.GetComponent<PlayerController>().damagecnts >= 7){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void gamedamage8(){
        int key = manager.AchievementsDictionary["gamedamage8"];
        if(gameclearf && player.GetComponent<PlayerController>().damagecnts >= 8){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void gamedamage9(){
        int key = manager.AchievementsDictionary["gamedamage9"];
        if(gameclearf && player.GetComponent<PlayerController>().damagecnts >= 9){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Cumulative hits across sessions, with thresholds of 100, 500 and 5000.
    /// </summary>
    void damage100(){
        int key = manager.AchievementsDictionary["damage100"];
        if(save.playData[manager.playdataDictionary["damagecnt"]] >= 100){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void damage500(){
        int key = manager.AchievementsDictionary["damage500"];
        if(save.playData[manager.playdataDictionary["damagecnt"]] >= 500){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void damage5000(){
        int key = manager.AchievementsDictionary["damage5000"];
        if(save.playData[manager.playdataDictionary["damagecnt"]] >= 5000){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }

    /// <summary>
    /// Public, and it writes the save itself, so a call from outside AchievementsSave still stores
    /// the flag. HP must be below zero, so a game over at exactly 0 does not count.
    /// </summary>
    public void overkill(){
        int key = manager.AchievementsDictionary["overkill"];
        if(gameoverf && player.GetComponent<PlayerController>().HP < 0){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
            manager.Save(save);
        }
    }
    /// <summary>
    /// A clear with HP at or above maxHP, read at the moment of the check.
    /// </summary>
    void maxhp(){
        int key = manager.AchievementsDictionary["maxhp"];
        if(gameclearf && player.GetComponent<PlayerController>().HP >= player.GetComponent<PlayerController>().maxHP){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// Same shape as overkill, including its own save. It needs gameoverf together with an HP of at
    /// least 1 at check time.
    /// </summary>
    public void deadsushant(){
        int key = manager.AchievementsDictionary["deadsushant"];
        if(gameoverf && player.GetComponent<PlayerController>().HP >= 1){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
            manager.Save(save);
        }
    }
    /// <summary>
    /// Cumulative raycnt across sessions, with thresholds of 1200, 2400 and 4800.
    /// </summary>
    void ray1200(){
        int key = manager.AchievementsDictionary["ray1200"];
        if(save.playData[manager.playdataDictionary["raycnt"]] >= 1200){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void ray2400(){
        int key = manager.AchievementsDictionary["ray2400"];
        if(save.playData[manager.playdataDictionary["raycnt"]] >= 2400){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    void ray4800(){
        int key = manager.AchievementsDictionary["ray4800"];
        if(save.playData[manager.playdataDictionary["raycnt"]] >= 4800){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// A game over with the session's raycnts at 4 or fewer.
    /// </summary>
    void untimelydeath(){
        int key = manager.AchievementsDictionary["untimelydeath"];
        if(gameoverf && player.GetComponent<PlayerController>().raycnts <= 4){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
    /// <summary>
    /// A clear with the player's HP1sec at 50 or more.
    /// </summary>
    void HP1(){
        int key = manager.AchievementsDictionary["HP1"];
        if(gameclearf && player.GetComponent<PlayerController>().HP1sec >= 50f){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
        
    }
    /// <summary>
    /// A clear while the player's guardf is still set. GuardController stops updating once gamef is
    /// false, so guardf keeps its value from the last frame of play.
    /// </summary>
    void antigravity(){
        int key = manager.AchievementsDictionary["antigravity"];
        if(gameclearf && player.GetComponent<PlayerController>().guardf){
            if(!save.achievements[key]){
                truecnt++;
                save.achievementsnew[key] = true;
            }
            save.achievements[key] = true;
        }
    }
}
