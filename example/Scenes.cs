// The host's part, as the example does it: Unity keeps the five scenes as engine files, which are not
// here, so these builders make each scene's objects in code, with the values that make the game
// playable (shared/scenes.md lists them). Art and sound are blank placeholders that carry a name.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The calls that a Unity scene wires to a user's action: a button's click, a pointer entering
/// or leaving it, a slider's or scrollbar's value change.</summary>
public class Wiring : MonoBehaviour
{
    /// <summary>
    /// Host.Execute invokes these for click, enter, exit, slider and scrollbar; a field left null
    /// makes Execute report that no such target exists.
    /// </summary>
    public Action click, enter, exit, change;
}

/// <summary>The switching panel's clip: its closing event calls ButtonDirector.LoadScene about half a
/// second after the panel's Animator is enabled.</summary>
public class SwitchingClip : MonoBehaviour
{
    /// <summary>
    /// Seconds counted since the Animator was enabled; it is never reset, so each panel fires
    /// LoadScene at most once.
    /// </summary>
    float time;

    void Update()
    {
        // Counting stops once the half second is reached, and it pauses while the Animator is off.
        if (!GetComponent<Animator>().enabled || time >= 0.5f) return;
        time += Time.deltaTime;
        // With deltaTime 1/60 the sum reaches 0.5 after about 30 frames, and LoadScene runs on
        // that frame.
        if (time >= 0.5f) GetComponent<ButtonDirector>().LoadScene();
    }
}

/// <summary>
/// Each scene builder calls Common first, which sets canvas and camera; Ui, Button, Slider and
/// Slide read these, so they must run after Common in the same builder.
/// </summary>
public static class Scenes
{
    static Transform canvas;
    static Camera camera;

    /// <summary>
    /// These names must match the strings given to SceneManager.LoadScene and PushButton;
    /// LoadPending looks the builder up by them.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("TitleScene", Title);
        SceneManager.AddScene("MenuScene", Menu);
        SceneManager.AddScene("GameScene", Game);
        SceneManager.AddScene("AchievementsScene", Achievements);
        SceneManager.AddScene("SoundScene", Sound);
    }

    static void Title()
    {
        Common();
        Make("TitleDirector").AddComponent<TitleDirector>();
        Make("MenuDirector").AddComponent<MenuDirector>();
        Button("StartButton", canvas, 960, 400, b => b.PushButton("MenuScene"));
        // The Yes and No buttons are children of this panel, so they move with it and Host can
        // click them only while the panel is active in the hierarchy.
        GameObject panel = Ui("SaveClearPanel", canvas, 960, 540, 800, 400);
        panel.AddComponent<Animator>().enabled = false;
        panel.AddComponent<SaveClearPanelController>();
        Button("ClearButton", canvas, 960, 250, b => b.ClearButton(panel));
        Button("YesButton", panel.transform, 800, 450, b => b.ClearYesButton());
        Button("NoButton", panel.transform, 1120, 450, b => b.ClearButton(panel));
    }

    static void Menu()
    {
        Common();
        Make("MenuDirector").AddComponent<MenuDirector>();
        // Giving a back name adds a PlayButtonBack image under the button and wires enter and
        // exit, so "enter PlayButton" in a script reaches ButtonBackMove.
        Button("PlayButton", canvas, 1500, 800, b => b.PushButton("GameScene"), "PlayButtonBack");
        Button("AchievementsButton", canvas, 1500, 650, b => b.PushButton("AchievementsScene"), "AchievementsButtonBack");
        Button("SoundButton", canvas, 1500, 500, b => b.PushButton("SoundScene"), "SoundButtonBack");
        Button("TitleButton", canvas, 1500, 350, b => b.PushButton("TitleScene"), "TitleButtonBack");
        GameObject esc = Ui("EscPanel", canvas, 960, 540, 1200, 700);
        esc.AddComponent<Image>();
        esc.AddComponent<Animator>().enabled = false;
        esc.AddComponent<EscButton>();
        Shadow(esc.AddComponent<UIImageDropShadow>(), "Canvas");

        // The walls below close a box whose inner edges are x -8 to 0 and y -3 to 3: the floor at
        // y -3.5 with height 1 has its top at -3, and the right wall at x 0.5 with width 1 has its
        // left edge at 0. The player starts at x -4, its centre.
        GameObject player = Body("Player", -4, 0, 0.5f, 0.5f);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>();
        MenuPlayerScript script = player.AddComponent<MenuPlayerScript>();
        // These are the same values that Game gives PlayerController.
        script.xforce = 10; script.xforcemin = 0.5f; script.maxspeed = 8; script.clickforce = 12;
        script.jumpn = 3; script.angularv = 100; script.damageimpact = 300; script.maxHP = 7;
        MenuGuardController guard = player.AddComponent<MenuGuardController>();
        guard.guardframe = 0.3f; guard.guardblank = 1;

        MenuRaygeneratorController generator = Make("RayGenerator").AddComponent<MenuRaygeneratorController>();
        generator.RayPrefab = Ray<MenuRayController>();
        generator.maxspan = 2; generator.minspan = 1;
        Effects<MenuGuardEfectController>();
        Body("Floor", -4, -3.5f, 9, 1);
        Body("Ceiling", -4, 3.5f, 9, 1);
        Body("LeftWall", -8.5f, 0, 1, 8);
        Body("RightWall", 0.5f, 0, 1, 8);
    }

    static void Game()
    {
        Common();
        camera.gameObject.AddComponent<CamaeraController>().vecsize = 0.1f;
        Make("GameDirector").AddComponent<GameDirector>();
        // The walls are children of Stage, so moving Stage moves them all; their inner edges are x
        // -9.5 to 9.5 and y -4.5 to 4.5.
        Transform stage = Make("Stage").transform;
        Body("Floor", 0, -5, 21, 1).transform.parent = stage;
        Body("Ceiling", 0, 5, 21, 1).transform.parent = stage;
        Body("LeftWall", -10, 0, 1, 11).transform.parent = stage;
        Body("RightWall", 10, 0, 1, 11).transform.parent = stage;
        Make("SpriteShadow");

        GameObject recovery = Make("RecoveryEfect");
        recovery.AddComponent<ParticleSystem>();
        recovery.AddComponent<PlayerTracking>();
        recovery.SetActive(false);
        // At y -4 with height 0.5 the player's bottom is at -4.25, just above the floor's top at
        // -4.5.
        GameObject player = Body("Player", 0, -4, 0.5f, 0.5f);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<ParticleSystem>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.xforce = 10; controller.xforcemin = 0.5f; controller.maxspeed = 8; controller.clickforce = 12;
        controller.jumpn = 3; controller.angularv = 100; controller.damageimpact = 300; controller.maxHP = 7;
        controller.RecoveryEfect = recovery;
        GuardController guard = player.AddComponent<GuardController>();
        guard.guardframe = 0.3f; guard.guardblank = 1;
        Shadow(player.AddComponent<SpriteDropShadow>());

        Effects<GuardEfectController>();
        GameObject abilityEfect = Make("AbilityEfect");
        abilityEfect.AddComponent<SpriteRenderer>();
        AbilityController ability = abilityEfect.AddComponent<AbilityController>();
        ability.maxability = 3; ability.maxtime = 3; ability.efecth = 10; ability.efectw = 20; ability.accelerationtime = 0.5f;

        RayGenerator rays = Make("RayGenerator").AddComponent<RayGenerator>();
        rays.RayPrefab = Ray<RayController>();
        rays.maxspan = 1.5f; rays.minspan = 0.4f;

        // The obstacle is built whole, and only then made a template, because Instantiate copies
        // whatever components the template holds at that moment.
        GameObject obstacle = Body("Obstacle", 0, 0, 1, 1);
        obstacle.AddComponent<SpriteRenderer>();
        Rigidbody2D body = obstacle.AddComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Static;
        body.gravityScale = 0;
        GameObject efect = Make("ObstacleEfect");
        efect.AddComponent<SpriteRenderer>();
        efect.AddComponent<Animator>().enabled = false;
        // efectPrefab is set while the effect is still in the scene; the next line takes it out as
        // a template that only copies bring back.
        ObstacleController obstacleController = obstacle.AddComponent<ObstacleController>();
        obstacleController.vecsize = 5;
        obstacleController.efectPrefab = Engine.Prefab(efect);
        Shadow(obstacle.AddComponent<SpriteDropShadow>());
        ObustacleGenerator obstacles = Make("ObstacleGenerator").AddComponent<ObustacleGenerator>();
        obstacles.ObstaclePrefab = Engine.Prefab(obstacle);
        // A 19 by 9 grid matches the stage interior found above: 9.5 - (-9.5) is 19 and 4.5 -
        // (-4.5) is 9.
        obstacles.quantity = 20; obstacles.grid = new Vector2(19, 9); obstacles.minsize = 0.3f; obstacles.RecoveryRimit = 10;

        GameObject timeSquare = Make("TimeSquare");
        timeSquare.transform.localScale = new Vector3(1, 10, 1);
        timeSquare.AddComponent<TimeSquareController>().maxsec = 60;

        // The three gauges below are children placed at y 560, 540 and 520, stacked around
        // PlayerUI's centre at 540.
        GameObject playerUI = Ui("PlayerUI", canvas, 960, 540, 200, 60);
        playerUI.AddComponent<PlayerUIController>().relativePosition = new Vector2(0, 80);
        Ui("HPgauge", playerUI.transform, 960, 560, 200, 20).AddComponent<Image>();
        GameObject abilityGauge = Ui("AbilityGauge", playerUI.transform, 960, 540, 200, 20);
        abilityGauge.AddComponent<Image>();
        abilityGauge.AddComponent<Animator>().enabled = false;
        Ui("GuardGuage", playerUI.transform, 960, 520, 200, 20).AddComponent<Image>();

        // Go!! starts at the centre; the clear set waits above the screen at world y 11 and the
        // game-over set below it at -11.
        Slide("Go!!", new Vector2(0, 11), true);
        Transform clear = Slide("GameClearSet", new Vector2(0, 11), false);
        // The buttons sit 150 pixels below their panel's starting screen position, and as children
        // they slide with it.
        Button("ClearRetryButton", clear, 800, clear.position.y - 150, b => b.PushButton("GameScene"));
        Button("ClearMenuButton", clear, 1120, clear.position.y - 150, b => b.PushButton("MenuScene"));
        Transform over = Slide("GameOverSet", new Vector2(0, -11), false);
        Button("OverRetryButton", over, 800, over.position.y - 150, b => b.PushButton("GameScene"));
        Button("OverMenuButton", over, 1120, over.position.y - 150, b => b.PushButton("MenuScene"));
        GameObject achievements = Button("AchievementsButton", canvas, 1700, 100, b => b.PushButton("AchievementsScene"));
        achievements.AddComponent<Animator>().enabled = false;
        Ui("AchievementsNotice", achievements.transform, 1700, 100, 400, 60).AddComponent<TextMeshProUGUI>();
    }

    static void Achievements()
    {
        Common();
        GameObject list = Ui("ScrollList", canvas, 960, 600, 1920, 400);
        Ui("Shadows", canvas, 960, 600, 1920, 400);
        int i = 0;
        // A SaveManager is built here only for its achievement keys; the order of the keys sets
        // the left-to-right order of the entries.
        foreach (string key in new SaveManager().AchievementsDictionary.Keys)
        {
            // Entry i is centred at x 150 + 300i, so the fifth sits at 1350; at width 280 this
            // leaves a gap of 20 pixels between neighbours.
            GameObject entry = Ui(key, list.transform, 150 + 300 * i++, 600, 280, 400);
            entry.AddComponent<Image>();
            entry.AddComponent<Animator>().enabled = false;
            entry.AddComponent<AchievementsTextController>();
            // "Shadows" is the name of the holder made just above, at the same place and size as
            // the list.
            Shadow(entry.AddComponent<UIImageDropShadow>(), "Shadows");
            Ui("Mark", entry.transform, entry.transform.position.x, 700, 80, 80).AddComponent<Image>();
            GameObject label = Ui("Label", entry.transform, entry.transform.position.x, 600, 260, 100);
            label.AddComponent<TextMeshProUGUI>().text = key;
            label.AddComponent<AchievementsTextPos>().slippage = new Vector3(0, -100, 0);
        }
        GameObject bar = Ui("Scrollbar", canvas, 960, 150, 1600, 40);
        Scrollbar scrollbar = bar.AddComponent<Scrollbar>();
        ScrollebarController scroller = bar.AddComponent<ScrollebarController>();
        // width 300 equals the step between entries above.
        scroller.ScrollList = list; scroller.width = 300; scroller.nonresponsiveY = 200; scroller.scroll = scrollbar;
        // Host's "scrollbar Scrollbar 0.5" sets the value and then runs this call, which hands the
        // scrollbar to Scroll.
        bar.AddComponent<Wiring>().change = () => scroller.Scroll(scrollbar);
        Button("BackButton", canvas, 200, 1000, b => b.PushButton("MenuScene"));
    }

    static void Sound()
    {
        Common();
        Make("MenuDirector").AddComponent<MenuDirector>();
        SoundDirector director = Make("SoundDirector").AddComponent<SoundDirector>();
        // The method group BGMslider becomes the Action<Slider> that the slider's change wiring
        // calls with the slider.
        director.BGMsliderO = Slider("BGMSlider", 700, director.BGMslider);
        director.SEsliderO = Slider("SESlider", 500, director.SEslider);
        Button("BackButton", canvas, 200, 1000, b => b.PushButton("MenuScene"));
    }

    /// <summary>The two sound players come first, so that their Start runs before the directors'.</summary>
    static void Common()
    {
        GameObject bgm = Make("BgmDirector");
        bgm.tag = "BGM";
        bgm.AddComponent<AudioSource>();
        bgm.AddComponent<Animator>();
        BgmDirector music = bgm.AddComponent<BgmDirector>();
        music.MenuBGM = Clip("MenuBGM"); music.PlayBGM = Clip("PlayBGM"); music.VictoryBGM = Clip("VictoryBGM");
        GameObject se = Make("SeDirector");
        se.tag = "SE";
        se.AddComponent<AudioSource>();
        SeDirector effects = se.AddComponent<SeDirector>();
        // Every public field that SeDirector declares gets a value: a clip named after the field
        // if it is an AudioClip, otherwise 1f. Any field of another type would make SetValue
        // throw.
        foreach (var field in typeof(SeDirector).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            field.SetValue(effects, field.FieldType == typeof(AudioClip) ? Clip(field.Name) : 1f);

        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        camera = cam.AddComponent<Camera>();
        // The Canvas has no parent and spans the 1920 by 1080 screen in pixels, centred at (960,
        // 540).
        canvas = Ui("Canvas", null, 960, 540, 1920, 1080).transform;
        // Its ButtonDirector loads the next scene through SwitchingClip, once something enables
        // the panel's Animator.
        GameObject panel = Ui("ScreenSwitchingImage", canvas, 960, 540, 1920, 1080);
        panel.AddComponent<Animator>().enabled = false;
        panel.AddComponent<ButtonDirector>();
        panel.AddComponent<SwitchingClip>();
    }

    static GameObject Make(string name) => new GameObject(name);

    /// <summary>The damage effect and the guard effect (scale 3) that follow the player.</summary>
    static void Effects<TGuardEfect>() where TGuardEfect : MonoBehaviour, new()
    {
        // AddComponent returns the component, and its gameObject leads back to the new object to
        // add the second one.
        Make("DamageEfect").AddComponent<ParticleSystem>().gameObject.AddComponent<DamageEfectController>();
        GameObject guardEfect = Make("GuardEfect");
        guardEfect.transform.localScale = new Vector3(3, 3, 1);
        guardEfect.AddComponent<ParticleSystem>();
        guardEfect.AddComponent<TGuardEfect>();
    }

    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
    {
        GameObject go = Make(name);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        // The position is set before the parent, and the parent setter keeps world position, so x
        // and y are always screen pixels, not offsets from the parent.
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>A box collider at x, y of the given size: walls and floors have nothing else.</summary>
    static GameObject Body(string name, float x, float y, float width, float height)
    {
        GameObject go = Make(name);
        go.transform.position = new Vector3(x, y, 0);
        // The size goes into localScale, so the collider takes it from the object's scale.
        go.transform.localScale = new Vector3(width, height, 1);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static GameObject Button(string name, Transform parent, float x, float y, Action<ButtonDirector> click, string backName = null)
    {
        // The back image is made first, under the same parent and at the same place and size as
        // the button.
        if (backName != null) Ui(backName, parent, x, y, 300, 100).AddComponent<Animator>().enabled = false;
        GameObject go = Ui(name, parent, x, y, 300, 100);
        go.AddComponent<Image>();
        ButtonDirector director = go.AddComponent<ButtonDirector>();
        Wiring wiring = go.AddComponent<Wiring>();
        wiring.click = () => click(director);
        // Without a back name, enter and exit stay null, and Host reports them as having no
        // target.
        if (backName == null) return go;
        director.BackName = backName;
        wiring.enter = director.ButtonBackMove;
        wiring.exit = director.ButtonBackMoveOff;
        return go;
    }

    static GameObject Slider(string name, float y, Action<Slider> changed)
    {
        GameObject go = Ui(name, canvas, 960, y, 800, 40);
        Slider slider = go.AddComponent<Slider>();
        go.AddComponent<Wiring>().change = () => changed(slider);
        return go;
    }

    /// <summary>A panel that MoveOffScreen slides between startpos (off screen) and the centre.</summary>
    static Transform Slide(string name, Vector2 startpos, bool shown)
    {
        GameObject go = Ui(name, canvas, 0, 0, 1200, 600);
        // The camera turns the world point into a screen position; a shown panel starts at the
        // world origin, the others at startpos.
        go.transform.position = camera.WorldToScreenPoint(shown ? Vector2.zero : startpos);
        MoveOffScreen move = go.AddComponent<MoveOffScreen>();
        move.startpos = startpos; move.endpos = Vector2.zero; move.fadetime = 0.5f;
        return go.transform;
    }

    /// <summary>A beam template, 0.5 wide and 40 long, its trigger off until it fires.</summary>
    static GameObject Ray<T>() where T : MonoBehaviour, new()
    {
        GameObject ray = Body("Ray", 0, 0, 0.5f, 40);
        ray.AddComponent<SpriteRenderer>();
        // The collider starts off; the template and every copy made from it begin without a
        // working trigger.
        ray.GetComponent<BoxCollider2D>().enabled = false;
        T controller = ray.AddComponent<T>();
        // Both ray controller types must declare public float fields with these five names:
        // GetField would return null for a missing one, and SetValue on null would throw.
        foreach (var (field, value) in new[] { ("maxsec", 1.5f), ("secratio", 0.7f), ("expansion", 2f), ("vibrationsize", 0.3f), ("vibrationn", 0.8f) })
            typeof(T).GetField(field).SetValue(controller, value);
        // The template is taken out of the scene only after its fields are set, since copies take
        // those values.
        return Engine.Prefab(ray);
    }

    static void Shadow(SpriteDropShadow shadow)
    {
        // A sprite shadow falls 0.1 world units down and right; the UI shadow below uses 8 pixels.
        shadow.slippage = new Vector3(0.1f, -0.1f, 0);
        shadow.shadowcolor = new Color(0, 0, 0, 0.5f);
    }

    static void Shadow(UIImageDropShadow shadow, string parentName)
    {
        shadow.slippage = new Vector3(8, -8, 0);
        shadow.shadowcolor = new Color(0, 0, 0, 0.5f);
        shadow.ParentName = parentName;
    }

    /// <summary>
    /// The clip carries only its name, with no sound data.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
