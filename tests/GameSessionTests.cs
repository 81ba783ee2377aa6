/*
 * Plays GameScene through its scripts and checks each stage of a session: the lead-in, steering
 * and jumping, beams, hits, the guard, the ability, obstacles and recovery rows, the time bar, and
 * what is saved when the game is lost or cleared. Each test loads the scene and drives it with
 * pointer, click and key input given to Do as strings. It moves time on with Run, or waits with
 * Until up to a limit in seconds, then reads the scripts it finds with Get and Named. Sounds are
 * checked by matching the lines the audio source printed. The starting save is set with ChangeSave
 * before Play, and the stored result is read back with Saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameScene as the example builds it, played through the scripts.</summary>
public class GameSessionTests : GameTest
{
    /// <summary>
    /// Set by Play; the tests that call Load themselves fill in only what they use.
    /// </summary>
    GameDirector director;
    PlayerController player;

    /// <summary>Loads GameScene with the pointer on the player, so that it stands still, and runs the lead-in.</summary>
    void Play()
    {
        Load("GameScene");
        // ScreenToWorldPoint puts (960, 110) on the camera's vertical centre line, 430 pixels
        // below the middle: about 4.26 units at 101.05 pixels per unit (1080 over twice the size
        // 5.34).
        Do("mouse", "960", "110");
        director = Get<GameDirector>("GameDirector");
        player = Get<PlayerController>("Player");
        // One second covers the lead-in; the first test shows gamef is false right after Load and
        // true after this second.
        Run(1);
    }

    /// <summary>Until a warning beam is a few frames from firing.</summary>
    static void WaitForBeam() =>
        Assert.True(Until(() => Named("Ray(Clone)").Any(r => r.GetComponent<SpriteRenderer>().color.a == 0.5f && r.transform.localScale.x < 0.12f), 5));

    [Fact]
    public void LeadInStartsPlayAndSixtySecondsClearWhichALateDeathDoesNotUndo()
    {
        Load("GameScene");
        director = Get<GameDirector>("GameDirector");
        // Before the lead-in has run, play is off and no RayGenerator exists.
        Assert.False(director.gamef);
        Assert.Null(GameObject.Find("RayGenerator"));
        Run(1);
        Assert.True(director.gamef);
        Assert.True(Get<MoveOffScreen>("Go!!").endmovef);
        Assert.NotNull(GameObject.Find("RayGenerator"));
        // Exactly one printed Play line for PlayBGM, so the music starts once.
        Assert.Single(Printed("Play PlayBGM"));

        Get<PlayerController>("Player").HP = 1000;
        // With HP at 1000 no hit can end the game, so the wait of up to 60 seconds ends at the
        // timer.
        Assert.True(Until(() => !director.gamef, 60));
        Run(1);
        // The range 539 to 541 brackets 540, half of the 1080-pixel screen height.
        Assert.InRange(GameObject.Find("GameClearSet").transform.position.y, 539, 541);
        Assert.Single(Printed("Play VictoryBGM"));
        // Index 7 of playData reads 1 as soon as the clear shows. The late death keeps the
        // game-over banner below the screen and leaves the stored save at 1 for index 7 and 0 for
        // index 6.
        Assert.Equal(1, director.save.playData[7]);
        Get<PlayerController>("Player").HP = 0;
        Run(1);
        Assert.True(GameObject.Find("GameOverSet").transform.position.y < 0);
        Assert.Equal(1, Saved().playData[7]);
        Assert.Equal(0, Saved().playData[6]);
    }

    [Fact]
    public void PlayerSteersTowardThePointerAndJumpsAtMostJumpnTimes()
    {
        Play();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // x 1800 is 840 pixels right of centre, about 8.3 units, so the player speeds to the right
        // and the camera follows past x 0.
        Do("mouse", "1800", "110");
        Run(0.5f);
        Assert.True(body.velocity.x > 0);
        Assert.True(GameObject.Find("Main Camera").transform.position.x > 0);
        Assert.True((GameObject.Find("GuardEfect").transform.position - player.transform.position).magnitude < 0.2f);

        // The new pointer is left of centre and 290 pixels above the row where the player stood,
        // so the jump has to head up and to the left.
        Do("mouse", "400", "400");
        Do("click", "left");
        Run(1 / 60f);
        // One frame after the click the speed is about 12, and pmaxspeed already holds at least
        // that.
        Assert.InRange(body.velocity.magnitude, 11.7f, 12.3f);
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
        Assert.True(player.pmaxspeed >= 11.7f);
        // The trail lifetime follows 0.5 times the speed plus 0.5, about 6.5 at a speed of 12.
        Assert.Equal(0.5f * body.velocity.magnitude + 0.5f, player.GetComponent<ParticleSystem>().startLifetime, 0.3f);
        Run(1 / 60f);
        // Counting the first click, four clicks two frames apart give only three jumps and three
        // jump sounds, and the trail is stopped afterwards.
        for (int i = 0; i < 3; i++) { Do("click", "left"); Run(2 / 60f); }
        Assert.Equal(3, player.jumpcnts);
        Assert.Equal(3, player.continuousjumpcnts);
        Assert.False(player.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(3, Printed("jumpSE").Length);
        // After 1.5 seconds a click jumps again: jumpcnts reaches 4 while continuousjumpcnts stays
        // at 3.
        Run(1.5f);
        Do("click", "left");
        Run(2 / 60f);
        Assert.Equal(4, player.jumpcnts);
        Assert.Equal(3, player.continuousjumpcnts);

        // After death the camera comes back to x 0, within 0.05, inside 3 seconds.
        player.HP = 0;
        Run(3);
        Assert.Equal(0, GameObject.Find("Main Camera").transform.position.x, 0.05f);
    }

    [Fact]
    public void BeamsAimAtThePlayerWarnThenFireForFourFrames()
    {
        Play();
        // Waits up to 3 seconds for the first beam, then two frames more before reading its pose.
        Assert.True(Until(() => Named("Ray(Clone)").Length > 0, 3));
        Run(2 / 60f);
        GameObject ray = Named("Ray(Clone)")[0];
        Vector2 toRay = ray.transform.position - player.transform.position;
        // Take u = (cos turn, sin turn), the beam's own x axis. The asserted value is minus the
        // dot product of u and the offset from the player to the beam, so the player lies on the
        // beam's own y axis. At turn 0 it reduces to -toRay.x, which puts the beam straight above
        // or below the player.
        float turn = ray.transform.rotation.z / Mathf.Rad2Deg;
        Assert.Equal(0, -(float)System.Math.Sin(turn) * toRay.y - (float)System.Math.Cos(turn) * toRay.x, 0.05f);
        // While it warns, the beam is under 0.5 wide and its collider is off, so the physics step
        // skips it.
        Assert.True(ray.transform.localScale.x < 0.5f);
        Assert.False(ray.GetComponent<BoxCollider2D>().enabled);

        // Counts the frames with the collider on until the beam object is gone; on the fourth such
        // frame the camera shake must be exactly (0.3, 0, 0).
        int live = 0;
        while (ray)
        {
            Run(1 / 60f);
            if (ray && ray.GetComponent<BoxCollider2D>().enabled && ++live == 4)
                Assert.Equal(new Vector3(0.3f, 0, 0), Get<CamaeraController>("Main Camera").vibrationvec);
        }
        // Four live frames give one launch sound and one ray counted for the player.
        Assert.Equal(4, live);
        Assert.Single(Printed("raylaunchSE"));
        Assert.Equal(1, player.raycnts);
    }

    [Fact]
    public void UnguardedHitCostsOneHPKnocksShakesAndRedrawsTheGauge()
    {
        Play();
        // The first hit comes within 10 seconds and takes HP from 7 to exactly 6; damagecnts
        // counts it once.
        Assert.True(Until(() => player.HP < 7, 10));
        Assert.Equal(6, player.HP);
        Assert.Equal(1, player.damagecnts);
        Assert.True(Get<ParticleSystem>("DamageEfect").isPlaying);
        Assert.Single(Printed("damageSE"));
        // The HP gauge fills to 6/7, about 0.857.
        Assert.Equal(6 / 7f, Get<UnityEngine.UI.Image>("HPgauge").fillAmount, 0.001f);
        Assert.True(Get<CamaeraController>("Main Camera").vibrationvec.magnitude > 0.5f);
        Run(1 / 60f);
        // One frame later the knockback has given the player a speed above 3.
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.magnitude > 3);

        // PlayerUI sits 80 pixels, give or take 10, above the player's screen point; after death
        // it is moved to x 5000, past the 1920-pixel width.
        Vector2 screen = Camera.main.WorldToScreenPoint(player.transform.position);
        Assert.Equal(screen.y + 80, GameObject.Find("PlayerUI").transform.position.y, 10f);
        player.HP = 0;
        Run(0.1f);
        Assert.Equal(5000, GameObject.Find("PlayerUI").transform.position.x);
    }

    [Fact]
    public void GuardOpensAfterTheCooldownAndAGuardedHitChargesTheAbility()
    {
        Play();
        GuardController guard = player.GetComponent<GuardController>();
        GameObject gauge = Named("GuardGuage")[0];
        // A right click just after the lead-in is refused: guardtime stays negative, the gauge is
        // hidden and no deployment sound plays.
        Do("click", "right");
        Run(2 / 60f);
        Assert.True(guard.guardtime < 0);
        Assert.False(gauge.activeSelf);
        Assert.Empty(Printed("guarddeplaymentSE"));

        // By the time a beam is about to fire, the gauge shows and a right click opens the guard.
        WaitForBeam();
        Assert.True(gauge.activeSelf);
        Do("click", "right");
        Run(2 / 60f);
        Assert.True(guard.guardtime > 0);
        Assert.Single(Printed("guarddeplaymentSE"));
        Transform efect = GameObject.Find("GuardEfect").transform;
        Assert.True((efect.position - player.transform.position).magnitude < 0.05f);
        Assert.InRange(efect.localScale.x, 2, 3);
        Assert.False(gauge.activeSelf);
        // Within 0.3 seconds the beam meets the guard: guardcnts and guardsuccessmax become 1, HP
        // stays at 7, and ability gains a charge above 0.01 that does not pass 1.
        Assert.True(Until(() => player.guardcnts == 1, 0.3f));
        Assert.Equal(7, player.HP);
        Assert.Equal(1, player.guardsuccessmax);
        Assert.True(Get<ParticleSystem>("GuardEfect").isPlaying);
        Assert.Single(Printed("guardSE"));
        Assert.InRange(Get<AbilityController>("AbilityEfect").ability, 0.01f, 1);

        // After another right click and two frames, guardtime is negative again and the deployment
        // sound has still played only once.
        Do("click", "right");
        Run(2 / 60f);
        Assert.True(guard.guardtime < 0);
        Assert.Single(Printed("guarddeplaymentSE"));
    }

    [Fact]
    public void AbilityNeedsAFullChargeThenWidensAndFreezesTheBeams()
    {
        Play();
        AbilityController ability = Get<AbilityController>("AbilityEfect");
        Assert.True(Until(() => Named("Ray(Clone)").Length > 0, 3));
        // A charge of 2.9 falls short of 3: Space starts nothing and abilitycnts stays at 0.
        ability.ability = 2.9f;
        Do("key", "Space");
        Run(2 / 60f);
        Assert.False(ability.abilityf);
        Assert.Equal(0, ability.abilitycnts);

        // At exactly 3, a middle click starts the ability, uses up the whole charge and plays its
        // sound once, while the gauge stays between 0.9 and 1.
        ability.ability = 3;
        Do("click", "middle");
        Run(2 / 60f);
        Assert.True(ability.abilityf);
        Assert.Equal(0, ability.ability);
        Assert.Equal(1, ability.abilitycnts);
        Assert.Single(Printed("abilitySE"));
        Assert.InRange(Get<UnityEngine.UI.Image>("AbilityGauge").fillAmount, 0.9f, 1f);
        GameObject[] rays = Named("Ray(Clone)");
        Vector3 scale = rays[0].transform.localScale;
        // The effect widens: its x scale is between 0.1 and 19.9 after 0.2 seconds and 20 by 1.5
        // seconds.
        Run(0.2f);
        Assert.InRange(ability.transform.localScale.x, 0.1f, 19.9f);
        Run(1.3f);
        Assert.Equal(20, ability.transform.localScale.x);
        // Meanwhile no beam is added or removed, and the first beam's scale is unchanged.
        Assert.Equal(rays, Named("Ray(Clone)"));
        Assert.Equal(scale, rays[0].transform.localScale);

        // At 3.1 seconds the ability is off, the effect's scale is back to zero, and a new beam
        // appears within 0.2 seconds.
        Run(1.6f);
        Assert.False(ability.abilityf);
        Assert.Equal(Vector3.zero, ability.transform.localScale);
        Assert.True(Until(() => Named("Ray(Clone)").Except(rays).Any(), 0.2f));
    }

    [Fact]
    public void ObstaclesAreScatteredPushedByAGuardAndARecoveryRowHeals()
    {
        Load("GameScene");
        GameObject[] obstacles = Named("Obstacle(Clone)");
        // Loading alone scatters 10 to 20 obstacles within x ±9.5, the 19-unit width of the arena.
        Assert.InRange(obstacles.Length, 10, 20);
        foreach (GameObject o in obstacles)
        {
            Vector3 p = o.transform.position;
            Assert.InRange(p.x, -9.5f, 9.5f);
            // number is the row counted from the bottom, (int)(y + 4.5): y = -4 gives 0, y = 2.3
            // gives 6.
            Assert.Equal((int)(p.y + 4.5f), o.GetComponent<ObstacleController>().number);
        }
        // A second generator asks for all 19 × 9 = 171 cells with minsize 0.3 and runs on the next
        // frame.
        ObustacleGenerator full = new GameObject("FullGenerator").AddComponent<ObustacleGenerator>();
        full.ObstaclePrefab = Get<ObustacleGenerator>("ObstacleGenerator").ObstaclePrefab;
        full.quantity = 19 * 9;
        full.grid = new Vector2(19, 9);
        full.minsize = 0.3f;
        Run(1 / 60f);
        GameObject[] filled = Named("Obstacle(Clone)").Except(obstacles).ToArray();
        // It places 170 obstacles, leaving empty the bottom-middle cell (|x| < 0.5, y < -3.5).
        Assert.Equal(19 * 9 - 1, filled.Length);
        Assert.DoesNotContain(filled, o => System.Math.Abs(o.transform.position.x) < 0.5f && o.transform.position.y < -3.5f);
        foreach (GameObject o in filled.Append(full.gameObject)) UnityEngine.Object.Destroy(o);

        Do("mouse", "960", "110");
        player = Get<PlayerController>("Player");
        // At 2.1 seconds a right click opens the guard: within 0.25 seconds the nearest obstacle
        // is Dynamic and farther away, and 0.2 seconds later it is Static again.
        Run(2.1f);
        GameObject near = obstacles.OrderBy(o => (o.transform.position - player.transform.position).magnitude).First();
        float distance = (near.transform.position - player.transform.position).magnitude;
        Do("click", "right");
        Run(0.25f);
        Assert.Equal(RigidbodyType2D.Dynamic, near.GetComponent<Rigidbody2D>().bodyType);
        Assert.True((near.transform.position - player.transform.position).magnitude > distance);
        Run(0.2f);
        Assert.Equal(RigidbodyType2D.Static, near.GetComponent<Rigidbody2D>().bodyType);

        ObustacleGenerator generator = Get<ObustacleGenerator>("ObstacleGenerator");
        // For HP 7 and then 5, waits with HP at 1000 for a Recovery row (RecoveryNumber reads -1
        // meanwhile) and puts the player on it. HP becomes Min(hp + 1, 7) less any new hits, so 7
        // stays 7 and 5 becomes 6. The row loses its tag and RecoveryNumber reads -2.
        foreach (int hp in new[] { 7, 5 })
        {
            player.HP = 1000;
            Assert.True(Until(() => obstacles.Any(o => o.tag == "Recovery"), 60));
            Assert.Equal(-1, generator.RecoveryNumber);
            GameObject recovery = obstacles.First(o => o.tag == "Recovery");
            player.HP = hp;
            int hits = player.damagecnts;
            player.transform.position = recovery.transform.position;
            Run(2 / 60f);
            Assert.Equal(System.Math.Min(hp + 1, 7) - (player.damagecnts - hits), player.HP);
            Assert.Equal("Untagged", recovery.tag);
            Assert.Equal(-2, generator.RecoveryNumber);
        }
        // Two recoveries give two sounds, and the effect plays and follows the player to within
        // 0.3.
        Assert.Equal(2, player.recoverycnts);
        Assert.Equal(2, Printed("recoverySE").Length);
        GameObject efect = GameObject.Find("RecoveryEfect");
        Assert.True(efect.GetComponent<ParticleSystem>().isPlaying);
        Run(0.1f);
        Assert.True((player.transform.position - efect.transform.position).magnitude < 0.3f);
    }

    [Fact]
    public void TimeBarMovesDownOnlyWhilePlayRuns()
    {
        Load("GameScene");
        Transform bar = GameObject.Find("TimeSquare").transform;
        Run(0.5f);
        // During the first 0.5 seconds, before play starts, the bar stays at y 0.
        Assert.Equal(0, bar.position.y);
        Run(1.5f);
        Assert.Equal(1.1f, Get<TimeSquareController>("TimeSquare").time, 0.02f);
        // After 2 seconds in all, the bar's time reads 1.1 and y = -10.2 / 60 × 1.1 ≈ -0.187.
        Assert.Equal(-10.2f / 60 * 1.1f, bar.position.y, 0.005f);
        Assert.True(bar.position.y < 0);
        Get<PlayerController>("Player").HP = 0;
        Run(0.1f);
        // Once the player dies, the bar stays where it stopped.
        float stopped = bar.position.y;
        Run(1);
        Assert.Equal(stopped, bar.position.y);
    }

    [Fact]
    public void GameOverAddsTheSessionToTheSaveOnceAndShowsTheNewUnlocks()
    {
        // The starting save already has playcnt 99, a game-over streak of 9 and firstplay
        // unlocked.
        ChangeSave((data, m) =>
        {
            data.playData[m.playdataDictionary["playcnt"]] = 99;
            data.playData[m.playdataDictionary["consecutivegameovercnt"]] = 9;
            data.achievements[m.AchievementsDictionary["firstplay"]] = true;
        });
        Play();
        // HP 1 lets the first hit end the game; 0.6 seconds later the banner is at the screen's
        // middle and BgmDirector is in BGMdown.
        player.HP = 1;
        Assert.True(Until(() => !director.gamef, 10));
        Run(0.6f);
        Assert.InRange(GameObject.Find("GameOverSet").transform.position.y, 539, 541);
        Assert.Equal("BGMdown", Get<Animator>("BgmDirector").state);

        SaveManager manager = new SaveManager();
        SaveData save = Saved();
        // The session adds one to each: playcnt goes from 99 to 100, the streak from 9 to 10, and
        // damagecnt and gameovercnt become 1.
        Assert.Equal(100, save.playData[manager.playdataDictionary["playcnt"]]);
        Assert.Equal(1, save.playData[manager.playdataDictionary["damagecnt"]]);
        Assert.Equal(10, save.playData[manager.playdataDictionary["consecutivegameovercnt"]]);
        Assert.Equal(1, save.playData[manager.playdataDictionary["gameovercnt"]]);
        string[] unlocked = manager.AchievementsDictionary.Where(a => save.achievements[a.Value]).Select(a => a.Key).OrderBy(k => k).ToArray();
        // Five achievements are unlocked, sorted by key. firstplay was set before play, so it is
        // not flagged new, and the notice counts 4.
        Assert.Equal(new[] { "consectivedeath10", "firsgameover", "firstplay", "play100", "untimelydeath" }, unlocked);
        Assert.False(save.achievementsnew[manager.AchievementsDictionary["firstplay"]]);
        Assert.True(save.achievementsnew[manager.AchievementsDictionary["play100"]]);
        Assert.Equal("4個の実績を解除しました！", Get<TMPro.TextMeshProUGUI>("AchievementsNotice").text);
        Assert.True(Get<Animator>("AchievementsButton").enabled);
        Assert.Single(Printed("achievementsSE"));

        // Two more seconds leave playcnt at 100, so the session is stored once.
        Run(2);
        Assert.Equal(100, Saved().playData[manager.playdataDictionary["playcnt"]]);
    }

    [Fact]
    public void ClearResetsTheStreakAndChecksThresholdsAndClearOnlyRules()
    {
        ChangeSave((data, m) =>
        {
            data.playData[m.playdataDictionary["consecutivegameovercnt"]] = 5;
            data.playData[m.playdataDictionary["guardcnt"]] = 999;
        });
        Play();
        player.HP = 1000;
        // Play runs to just before the clear, and then the session's figures are written straight
        // into the player.
        Run(58.8f);
        player.HP = 7;
        player.guardcnts = 1;
        player.guardsuccessmax = 9;
        player.jumpcnts = 0;
        player.damagecnts = 7;
        player.GetComponent<GuardController>().guardtime = 0.2f;
        Assert.True(Until(() => !director.gamef, 1));

        SaveManager manager = new SaveManager();
        SaveData save = Saved();
        // A clear resets the game-over streak to 0 and adds no game over.
        Assert.Equal(0, save.playData[manager.playdataDictionary["consecutivegameovercnt"]]);
        Assert.Equal(0, save.playData[manager.playdataDictionary["gameovercnt"]]);
        bool Unlocked(string key) => save.achievements[manager.AchievementsDictionary[key]];
        // guard1000 unlocks from the 999 saved plus the 1 guard set here. gamedamage7 comes with
        // damagecnts 7 but gamedamage8 does not, and continueguard10 stays locked with
        // guardsuccessmax 9.
        Assert.True(Unlocked("firstclear") && Unlocked("guard1000") && Unlocked("nonjump") && Unlocked("maxhp") && Unlocked("gamedamage7"));
        Assert.False(Unlocked("continueguard10") || Unlocked("gamedamage8") || Unlocked("unnaturaldeath") || Unlocked("firsgameover") || Unlocked("nodamage"));
    }
}
