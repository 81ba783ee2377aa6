/*
 * Drives the title, menu, game, achievements and sound scenes through Host commands such as click,
 * enter, mouse, key, slider and scrollbar. It checks audio sources, animator states and triggers,
 * object positions, the save file and lines written to the console. Each test begins at the title
 * with a fresh save and a fresh log, so counts from Printed cover only that test. Tests that need
 * another scene call Load first.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title, menu, achievements and sound scenes as the example builds them.</summary>
public class ScreenTests : GameTest
{
    [Fact]
    public void TitleAppliesTheSavedVolumesAndPlaysMenuMusicOnce()
    {
        // Before any edit, the title has applied the shipped BGM volume of 0.3.
        Assert.Equal(0.3f, Get<AudioSource>("BgmDirector").volume);
        // ChangeSave only rewrites the file, so the new volumes take effect only when the title is
        // loaded again.
        ChangeSave((data, m) => { data.BGMvolume = 0.6f; data.SEvolume = 0.4f; });
        Load("TitleScene");
        AudioSource music = Get<AudioSource>("BgmDirector");
        Assert.Equal(0.6f, music.volume);
        Assert.Equal(0.4f, Get<AudioSource>("SeDirector").volume);
        Assert.Equal("MenuBGM", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
        Load("MenuScene");
        // The startup title, the reloaded title and the menu print "Play MenuBGM" only once
        // between them, so the clip already playing is not restarted.
        Assert.Single(Printed("Play MenuBGM"));
    }

    [Fact]
    public void MusicSwitchesOnlyToAnotherClipAndStartsItsFadeOnce()
    {
        BgmDirector music = Get<BgmDirector>("BgmDirector");
        AudioSource source = Get<AudioSource>("BgmDirector");
        Animator fade = Get<Animator>("BgmDirector");
        music.menumusic();
        Assert.Single(Printed("Play MenuBGM"));
        music.victorymusic();
        // The second victorymusic call prints nothing, so there is one Stop and one Play.
        music.victorymusic();
        Assert.Single(Printed("Stop MenuBGM"));
        Assert.Single(Printed("Play VictoryBGM"));
        Assert.True(source.loop);

        music.downmusic();
        Assert.True(fade.enabled);
        Assert.Equal("BGMdown", fade.state);
        // Moving the fade on by hand shows that a second downmusic leaves a running fade where it
        // is and does not restart BGMdown.
        fade.Play("BGMdown halfway");
        music.downmusic();
        Assert.Equal("BGMdown halfway", fade.state);
        // playmusic turns the fade off and plays PlayBGM without looping, unlike the menu and
        // victory clips.
        music.playmusic();
        Assert.False(fade.enabled);
        Assert.False(source.loop);
        Assert.Equal("PlayBGM", source.clip.name);
        music.menumusic();
        // Coming back to the menu clip from another clip prints a second Play line.
        Assert.Equal(2, Printed("Play MenuBGM").Length);
    }

    [Fact]
    public void OneMusicAndOneEffectPlayerLiveOnAndEffectsPlayAtVolumeTimesMultiplier()
    {
        GameObject bgm = GameObject.Find("BgmDirector"), se = GameObject.Find("SeDirector");
        // In each scene exactly one object has each tag, and it is the same object the title
        // created.
        foreach (string scene in new[] { "MenuScene", "GameScene", "AchievementsScene", "SoundScene" })
        {
            Load(scene);
            Assert.Same(bgm, Assert.Single(GameObject.FindGameObjectsWithTag("BGM")));
            Assert.Same(se, Assert.Single(GameObject.FindGameObjectsWithTag("SE")));
        }
        se.GetComponent<AudioSource>().volume = 0.8f;
        se.GetComponent<SeDirector>().pushk = 0.5f;
        se.GetComponent<SeDirector>().pushse();
        // The effect plays at the source volume times pushk, 0.8 × 0.5 = 0.40, printed with two
        // decimals.
        Assert.EndsWith("pushSE 0.40", Printed("pushSE").Last().Trim());
    }

    [Fact]
    public void AButtonPlaysThePushSoundAndTheSwitchingPanelLoadsTheTarget()
    {
        // The click plays the push sound at once and starts the switching panel with its target in
        // SceneNamebf.
        Do("click", "StartButton");
        Assert.Single(Printed("pushSE"));
        Assert.True(Get<Animator>("ScreenSwitchingImage").enabled);
        Assert.Equal("MenuScene", Get<ButtonDirector>("ScreenSwitchingImage").SceneNamebf);
        // The title is still loaded at 0.4 s and the menu is loaded by 0.6 s, so the panel loads
        // the target only after part of its animation.
        Run(0.4f);
        Assert.Equal("TitleScene", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void PointingAtAButtonFillsItsPanelToTheCanvasWidthKeepingItsLeftEdge()
    {
        Load("MenuScene");
        RectTransform panel = Get<RectTransform>("PlayButtonBack");
        // Left edge = centre x minus half the width. It must stay the same when the width grows to
        // 1920.
        float left = panel.position.x - panel.sizeDelta.x / 2;
        Do("enter", "PlayButton");
        Assert.Equal("Fill", Get<Animator>("PlayButtonBack").state);
        Assert.Equal(1920, panel.sizeDelta.x);
        Assert.Equal(left, panel.position.x - panel.sizeDelta.x / 2);
        Do("exit", "PlayButton");
        // Exit sets Off, and entering again resets it so a pending Off cannot close the panel that
        // was just filled.
        Assert.Contains("Off", Get<Animator>("PlayButtonBack").triggers);
        Do("enter", "PlayButton");
        Assert.DoesNotContain("Off", Get<Animator>("PlayButtonBack").triggers);
    }

    [Fact]
    public void PracticeArenaFiresBeamsOnTheLeftAndThePlayerJumpsGuardsAndIsHit()
    {
        Load("MenuScene");
        Do("mouse", "556", "540");
        MenuPlayerScript player = Get<MenuPlayerScript>("Player");
        Assert.True(Until(() => Named("Ray(Clone)").Length > 0, 3));
        Vector3 ray = Named("Ray(Clone)")[0].transform.position;
        // The first beam appears within 3 s, with x from -6 to -2 and y from -2 to 2.
        Assert.InRange(ray.x, -6, -2);
        Assert.InRange(ray.y, -2, 2);

        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        float speed = body.velocity.x;
        Do("mouse", "200", "800");
        Run(0.3f);
        // Moving the pointer to the left lowers the horizontal velocity by more than 2 within 0.3
        // s.
        Assert.True(body.velocity.x < speed - 2);
        Do("click", "left");
        Do("click", "right");
        Run(2 / 60f);
        // Within two frames, left click jumps once with upward speed above 5 and right click
        // guards, tinting the sprite yellow.
        Assert.Equal(1, player.jumpcnts);
        Assert.True(body.velocity.y > 5);
        Assert.True(player.guardf);
        Assert.Equal(Color.yellow, player.GetComponent<SpriteRenderer>().color);
        // A beam hit drops HP below 7 within 10 s and starts the damage particles.
        Assert.True(Until(() => player.HP < 7, 10));
        Assert.True(Get<ParticleSystem>("DamageEfect").isPlaying);
        Run(122);
        // After 122 more seconds only one to three beams exist, so beams are removed as well as
        // spawned.
        Assert.InRange(Named("Ray(Clone)").Length, 1, 3);
    }

    [Fact]
    public void EscapeShowsThePanelAndTheNextEscapeReversesIt()
    {
        Load("MenuScene");
        Animator panel = Get<Animator>("EscPanel");
        Do("key", "Escape");
        Run(1 / 60f);
        Assert.True(panel.enabled);
        // The first Escape enables the panel in Appearance, the second sets Reverse, and the third
        // clears Reverse again.
        Assert.Equal("Appearance", panel.state);
        Do("key", "Escape");
        Run(1 / 60f);
        Assert.Contains("Reverse", panel.triggers);
        Do("key", "Escape");
        Run(1 / 60f);
        Assert.DoesNotContain("Reverse", panel.triggers);
    }

    [Fact]
    public void AchievementsShowUnlockedMarksAnimateNewOnesAndLeavingClearsNewMarks()
    {
        // firstplay is unlocked and new, firstguard is only unlocked, and firstclear is neither.
        ChangeSave((data, m) =>
        {
            data.achievements[m.AchievementsDictionary["firstplay"]] = true;
            data.achievementsnew[m.AchievementsDictionary["firstplay"]] = true;
            data.achievements[m.AchievementsDictionary["firstguard"]] = true;
        });
        Load("AchievementsScene");
        GameObject firstplay = GameObject.Find("firstplay"), firstguard = GameObject.Find("firstguard"), firstclear = GameObject.Find("firstclear");
        // Child 0 is the unlocked mark, and the animator runs only for entries still marked new.
        Assert.True(firstplay.transform.GetChild(0).gameObject.activeSelf && firstplay.GetComponent<Animator>().enabled);
        Assert.True(firstguard.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(firstguard.GetComponent<Animator>().enabled);
        Assert.False(firstclear.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("MenuBGM", Get<AudioSource>("BgmDirector").clip.name);

        Do("click", "BackButton");
        // Leaving clears every new flag in the file but keeps unlocks. Index 8 has to be one of
        // the two unlocked entries.
        Assert.DoesNotContain(true, Saved().achievementsnew);
        Assert.True(Saved().achievements[8]);
    }

    [Fact]
    public void DraggingTheListAndMovingTheScrollbarStayWithinBothEnds()
    {
        Load("AchievementsScene");
        Transform list = GameObject.Find("ScrollList").transform;
        Transform label = GameObject.Find("firstclear").transform.GetChild(1);
        Scrollbar bar = Get<Scrollbar>("Scrollbar");
        // length = 300 per list item minus the start x, and the bar value is the scrolled distance
        // divided by length.
        float start = list.position.x, length = 300 * list.childCount - start;

        Do("mouse", "1000", "700");
        Do("press", "left");
        Run(1 / 60f);
        Do("mouse", "500", "650");
        Run(2 / 60f);
        // A 500 px drag to the left moves the list 500 and sets the bar to 500/length. The y stays
        // at 600 even though the pointer moved down 50.
        Assert.Equal(start - 500, list.position.x);
        Assert.Equal(600, list.position.y);
        Assert.Equal(500 / length, bar.value, 0.0001f);
        // The label follows the list at 100 below its first child.
        Assert.Equal(list.GetChild(0).position + new Vector3(0, -100, 0), label.position);
        Do("mouse", "1900", "650");
        Run(2 / 60f);
        // Dragging right past the start clamps at bar 0 and the start x.
        Assert.Equal(0, bar.value);
        Assert.Equal(start, list.position.x);
        Do("release", "left");
        Run(1 / 60f);

        Do("scrollbar", "Scrollbar", "1");
        Assert.Equal(start - length, list.position.x);
        Do("mouse", "1000", "100");
        Do("press", "left");
        Run(1 / 60f);
        Do("mouse", "1900", "100");
        Run(2 / 60f);
        // A drag that starts at y 100 leaves the list where it is.
        Assert.Equal(start - length, list.position.x);
        Do("release", "left");
        Run(1 / 60f);
        Do("mouse", "1000", "700");
        Do("press", "left");
        Run(1 / 60f);
        Do("mouse", "100", "700");
        Run(2 / 60f);
        // Dragging left past the end clamps at bar 1 and start minus length.
        Assert.Equal(1, bar.value);
        Assert.Equal(start - length, list.position.x);
    }

    [Fact]
    public void SoundSlidersSetTheVolumesAndLeavingSavesThemWithoutThePushSound()
    {
        Load("SoundScene");
        // The sliders start from the saved volumes, 0.3 and 1.
        Assert.Equal(0.3f, Get<Slider>("BGMSlider").value);
        Assert.Equal(1, Get<Slider>("SESlider").value);
        Do("slider", "BGMSlider", "0.7");
        Do("slider", "SESlider", "0.5");
        Assert.Equal(0.7f, Get<AudioSource>("BgmDirector").volume);
        Assert.Equal(0.5f, Get<AudioSource>("SeDirector").volume);
        Do("click", "left");
        Run(3 / 60f);
        // A click anywhere plays the push sound at the new effect volume, 0.50, so the multiplier
        // here is 1.
        Assert.Single(Printed("pushSE 0.50"));

        Do("click", "BackButton");
        // BackButton adds no push sound line, and it saves both slider volumes.
        Assert.Single(Printed("pushSE"));
        Assert.Equal(0.7f, Saved().BGMvolume);
        Assert.Equal(0.5f, Saved().SEvolume);
    }

    [Fact]
    public void ClearButtonTogglesTheConfirmationAndYesStartsAFreshSave()
    {
        ChangeSave((data, m) => { data.BGMvolume = 0.5f; data.playData[0] = 3; data.achievements[8] = true; });
        Animator panel = Get<Animator>("SaveClearPanel");
        Do("click", "ClearButton");
        // ClearButton plays SaveClear, NoButton plays the state named SaveClear*, and ClearButton
        // opens it again.
        Assert.Equal("SaveClear", panel.state);
        Do("click", "NoButton");
        Assert.Equal("SaveClear*", panel.state);
        Do("click", "ClearButton");

        Do("click", "YesButton");
        SaveData save = Saved();
        // YesButton writes the defaults 0.3, 1, 0 and false back.
        Assert.Equal(0.3f, save.BGMvolume);
        Assert.Equal(1, save.SEvolume);
        Assert.Equal(0, save.playData[0]);
        Assert.False(save.achievements[8]);
        Assert.Single(Printed("Stop MenuBGM"));
        // Menu music stops once and starts again, giving a second Play line, and the panel heads
        // for the title.
        Assert.Equal(2, Printed("Play MenuBGM").Length);
        Assert.Equal("TitleScene", Get<ButtonDirector>("ScreenSwitchingImage").SceneNamebf);
        Run(0.6f);
        // One "scene TitleScene" line comes from startup and one from the switch.
        Assert.Equal(2, Printed("scene TitleScene").Length);
    }

    [Fact]
    public void DropShadowsAreSwitchedOffCopiesDrawnFirstThatFollowTheirOriginals()
    {
        Load("GameScene");
        GameObject player = GameObject.Find("Player");
        Transform shadows = GameObject.Find("SpriteShadow").transform;
        GameObject shadow = Named("Player(Clone)").Single();
        Assert.Same(shadows, shadow.transform.parent);
        // There is one Player copy under SpriteShadow, plus one copy for each obstacle clone.
        Assert.Equal(Named("Obstacle(Clone)").Length + 1, shadows.childCount);
        Assert.Equal(0, shadow.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(0.5f, shadow.GetComponent<SpriteRenderer>().color.a);
        Assert.False(shadow.GetComponent<PlayerController>().enabled || shadow.GetComponent<GuardController>().enabled || shadow.GetComponent<SpriteDropShadow>().enabled);
        // Copies are drawn at order 0 with alpha 0.5, and their scripts, physics, collider and
        // emission are off, so they only draw.
        Assert.False(shadow.GetComponent<Rigidbody2D>().simulated || shadow.GetComponent<BoxCollider2D>().enabled || shadow.GetComponent<ParticleSystem>().enableEmission);
        Do("mouse", "1800", "110");
        Run(2);
        // After 2 s of movement the copy sits within 0.2 of the player offset by (0.1, -0.1), at
        // the same scale.
        Assert.True((player.transform.position + new Vector3(0.1f, -0.1f, 0) - shadow.transform.position).magnitude < 0.2f);
        Assert.Equal(player.transform.localScale, shadow.transform.localScale);
        player.SetActive(false);
        // The copy's active state follows its original's.
        Assert.False(shadow.activeSelf);
        player.SetActive(true);
        Assert.True(shadow.activeSelf);
        UnityEngine.Object.Destroy(Named("Obstacle(Clone)")[0]);
        Run(1 / 60f);
        // Destroying an obstacle removes its copy within one frame.
        Assert.Equal(Named("Obstacle(Clone)").Length + 1, shadows.childCount);

        Load("AchievementsScene");
        Transform uiShadows = GameObject.Find("Shadows").transform;
        // There is one UI copy per list item, with no children, scripts off and black at half
        // alpha.
        Assert.Equal(GameObject.Find("ScrollList").transform.childCount, uiShadows.childCount);
        GameObject copy = uiShadows.GetChild(0).gameObject;
        Assert.Equal(0, copy.transform.childCount);
        Assert.False(copy.GetComponent<AchievementsTextController>().enabled || copy.GetComponent<Animator>().enabled);
        Assert.Equal(new Color(0, 0, 0, 0.5f), copy.GetComponent<Image>().color);
        Do("scrollbar", "Scrollbar", "0.5");
        Run(1 / 60f);
        GameObject original = GameObject.Find(copy.name.Replace("(Clone)", ""));
        // After scrolling, each copy stays at its original offset by (8, -8).
        Assert.Equal(original.transform.position + new Vector3(8, -8, 0), copy.transform.position);
    }
}
