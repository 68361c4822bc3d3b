// The game's scenes, built in code as the Unity scenes would hold them: for each script, the
// objects that its public fields name, wired to it and named after those fields, with blank
// placeholder sprites, tagged prefabs that are not in the scene, and the plain values that
// README lists.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Register must run before Engine.Load. Each builder runs again on every load of its scene, after
/// Load has destroyed all objects not kept, so every load starts from fresh objects.
/// </summary>
public static class Scenes
{
    /// <summary>Each milestone task's key reward, milestoneTarget[i].y.</summary>
    public static readonly int[] KeyRewards = { 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55 };

    /// <summary>The cars of CarSelection, each with its trail particle in Menu1.</summary>
    public const int NumOfCar = 5;

    /// <summary>
    /// The flag stops a second Register from appending the scenes again, which would add duplicate
    /// build indexes.
    /// </summary>
    static bool registered;

    /// <summary>Registers the scenes under their build index, as the scripts load them.</summary>
    public static void Register()
    {
        if (registered)
        {
            return;
        }
        registered = true;
        // The order gives the build indexes, from Menu at 0 to Help at 7, which LoadLevel(int)
        // uses. Game, First and Help share the Run builder and differ only in their name and
        // index.
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Milestone", Milestone);
        Engine.AddScene("Selection", Selection);
        Engine.AddScene("Game", Run);
        Engine.AddScene("Menu1", Menu1);
        Engine.AddScene("CarSelection", CarSelection);
        Engine.AddScene("First", Run);
        Engine.AddScene("Help", Run);
    }

    static void Menu()
    {
        Go("MenuSystem").AddComponent<MenuSystem>().obj_panel = Go("obj_panel");
    }

    static void Milestone()
    {
        // The MilestoneTask component and the controller sit on the same object.
        var scene = Go("MilestoneSceneController").With<MilestoneTask>();
        var controller = scene.AddComponent<MilestoneSceneController>();
        controller.KeysHUDParent = Go("KeysHUDParent").With<Animator>();
        controller.KeysHUDText = Label("KeysHUDText");
        // keysHUD is the Text of the KeysHUDText object, so both fields point at one label.
        controller.keysHUD = controller.KeysHUDText.GetComponent<Text>();
        controller.ScoreHUD = Label("ScoreHUD");
        controller.scoreHUD = controller.ScoreHUD.GetComponent<Text>();
        // The pop-up starts at zero scale, so it is invisible until something scales it up.
        controller.popUp = Picture("popUp").Scaled(Vector3.zero);
        controller.popUpKeys = Label("popUpKeys").GetComponent<Text>();
        controller.XP_HUD = Picture("XP_HUD");
        // There are 11 entries, one for each KeyRewards entry, named milestoneXP0 to
        // milestoneXP10.
        controller.milestoneXP = Many("milestoneXP", 11, Picture);
        controller.keyText = Many("keyText", 11, Label);
        // Each Key's Animator starts disabled, so show prints "animator(off)" for it.
        controller.Key = Many("Key", 11, name => Picture(name).With<Animator>(a => a.enabled = false));
        // Only y carries the reward. Index 0, for example, becomes (0, 5, 0).
        controller.milestoneTarget = KeyRewards.Select(keys => new Vector3(0, keys, 0)).ToArray();
        // This runs after all the assignments, so it fills only the GameObject fields still left
        // null.
        Labels(controller);
        // Only Milestone and Selection build an EventSystem object.
        Go("EventSystem").AddComponent<EventSystem>();
    }

    static void Selection()
    {
        var controller = Go("MySelectionController").AddComponent<MySelectionController>();
        // The builder makes 99 of each, named Cars_0 to Cars_98.
        controller.Cars_ = Many("Cars_", 99, Picture);
        controller.tickHUD = Many("tickHUD", 99, Picture);
        controller.CarSeleted = Picture("CarSeleted");
        controller.BuyParentHUD = Picture("BuyParentHUD");
        controller.PlayBtnHud = Picture("PlayBtnHud");
        // These pop-ups start at zero scale, hidden until they are scaled up.
        controller.askForKeysHUD = Picture("askForKeysHUD").Scaled(Vector3.zero);
        controller.askForMoneyHUD = Picture("askForMoneyHUD").Scaled(Vector3.zero);
        controller.NoAds = Picture("NoAds").Scaled(Vector3.zero);
        controller.NoChanceLeft = Picture("NoChanceLeft").Scaled(Vector3.zero);
        // BuyHitPop.Show scales this zero-sized label to 1 and shrinks it back 2 s later.
        controller.buyHitPop = Label("buyHitPop").Scaled(Vector3.zero).AddComponent<BuyHitPop>();
        Labels(controller);
        Go("EventSystem").AddComponent<EventSystem>();
    }

    /// <summary>The run: Game, and First and Help alike.</summary>
    static void Run()
    {
        // The camera sits at the origin, so ScreenToWorldPoint maps the screen centre to x = 0, y
        // = 0.
        var cam = Go("mainCam").With<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        // The Rigidbody2D makes Engine.Frame move the player by its velocity each frame. The three
        // scripts added next share this object, so a trigger sent to the player reaches each of
        // them that has the handler.
        var player = Go("Player").With<Rigidbody2D>().With<Light>();
        var control = player.AddComponent<Plyer_Control>();
        var path = player.AddComponent<PathDynamic>();
        var maker = player.AddComponent<Path_Maker>();
        control.Car = Go("Car").With<SpriteRenderer>();
        control.shadow = Go("shadow").With<SpriteRenderer>().With<GetParentShadow>();
        control.Trail = Go("Trail").With<TrailRenderer>();
        // The builder makes ten inactive particles, which skip Start and Update until something
        // activates them.
        control.trailParticle = Many("trailParticle", 10, name => Go(name).Off());
        control.Health_Bar = new GameObject[0];
        control.mainCam = cam;
        control.distance = Label("distance");
        control.Score = Label("Score").Off();
        control.tap = Label("tap");
        // Both scripts hold the same objects, so one script showing or hiding an object changes
        // what the other sees. Adding the RectTransform replaces the Transform and keeps its
        // position.
        control.tapToTurn = path.TapToTurn = Label("TapToTurn").With<RectTransform>().Off();
        control.thumb = path.Thumb = Go("Thumb").Off();
        control.Awesome = path.Awesome = Label("Awesome").Off();
        control.gotIt = path.Gotit = Label("Gotit").Off();
        control.pause = path.pause = Picture("pause").Off();
        path.timer = Go("timer").Off();
        path.FillImage = Go("FillImage").With<Image>(i => i.fillAmount = 0);
        path.gameOver = Go("gameOver").Off();
        path.CurrentScore = Label("CurrentScore");
        path.BestScore = Label("BestScore");
        // PlusFive is not in the scene, and its copies appear in show as "PlusFive(Clone)".
        path.PlusFive = Engine.Prefab("PlusFive").With<Text>(t => t.text = "+5");
        path.Collide_Partical = Go("Collide_Partical").Off();
        path.GiftParticle = Go("GiftParticle").Off();
        path.dailyChallenge = Go("DailyChallenges_").With<DailyChallenges_>();
        // The tag lets FindGameObjectWithTag find this sound.
        Go("audio_Collide").With<AudioSource>().tag = "audio_Collide";
        maker.cam = cam.GetComponent<Camera>();
        (maker.MinWidth, maker.maxWidth, maker.minNumOfBlocks, maker.MaxNumOfBlocks) = (1, 2, 3, 6);
        // Each prefab gets a Collider2D, a tag and a size as local scale. Border is 0.1 wide and 1
        // high, and Border1 is the reverse. Instantiate copies the tag and the scale.
        maker.RoadBlock = Prefab("RoadBlock", "Untagged", 1, 1);
        maker.RoadBlock1 = Prefab("RoadBlock1", "VerticalCollider1", 1, 1);
        maker.Border = Prefab("Border", "Border", 0.1f, 1);
        maker.Border1 = Prefab("Border1", "Border", 1, 0.1f);
        maker.Collectablegift = Prefab("Collectablegift", "Gift", 0.5f, 0.5f);
        maker.SlowGame = Prefab("SlowGame", "Slow", 0.5f, 0.5f);
        maker.CollectableFast = Prefab("CollectableFast", "PowerRed", 0.5f, 0.5f);
        maker.Corner1 = Prefab("Corner1", "Corner1", 1, 1);
        maker.Corner2 = Prefab("Corner2", "Corner2", 1, 1);
        var menu = Go("MenuControl").AddComponent<MenuControl>();
        menu.pause = Go("PausePanel").Off();
        menu.Menusound = Go("Menusound").With<AudioSource>();
        menu.Transition = Go("Transition").With<Animator>().Off();
        // The material starts white, and show prints its colour on the MenuControl line.
        menu.borderMat = new Material { name = "borderMat" };
        // The background scales against the same camera the path maker uses.
        Go("Background").With<SpriteRenderer>().With<ScaleToScreenSize>(s => s.bgcam = maker.cam).With<BgScroller>();
    }

    static void Menu1()
    {
        var main = Go("Main").AddComponent<Main>();
        main.Player = Go("Player");
        main.gameName = Label("gameName");
        // gameName sits at y 50 and play at y −100.
        main.gameName.transform.position = new Vector3(0, 50, 0);
        main.play = Picture("play");
        main.play.transform.position = new Vector3(0, -100, 0);
        // The settings menu starts with zero width but full height.
        main.SettingMenu = Picture("SettingMenu").Scaled(new Vector3(0, 1, 1));
        main.ExitCan = Picture("ExitCan").Scaled(Vector3.zero);
        main.GameSound = Go("GameSound").With<AudioSource>();
        main.MenuSound = Go("MenuSound").With<AudioSource>();
        // Each gets two sprites, named musicText0 and musicText1 for example, and the Music and
        // Sound images start on index 0.
        main.musicText = Sprites("musicText", 2);
        main.SoundText = Sprites("SoundText", 2);
        main.Music = Go("Music").With<Image>(i => i.sprite = main.musicText[0]);
        main.Sound = Go("Sound").With<Image>(i => i.sprite = main.SoundText[0]);
        main.SettingCanvas = Go("SettingCanvas").With<Animator>();
        main.Transition = Go("Transition").With<Animator>().Off();
        main.soundCredit = Picture("soundCredit").With<Animator>();
        main.soundCreditPanel = Picture("soundCreditPanel").Scaled(Vector3.zero);
        // There is one car sprite and one inactive trail particle per car, NumOfCar in all.
        main.CarSprite = Sprites("CarSprite", NumOfCar);
        main.trailParticle = Many("trailParticle", NumOfCar, name => Go(name).Off());
        // The builder makes eight plain objects, named vizulizer_Object0 to vizulizer_Object7.
        Go("Audio_Vizualization").AddComponent<Audio_Vizualization>().vizulizer_Object = Many("vizulizer_Object", 8, Go);
        Picture("SwitchColor").With<SwitchColor>();
        Go("RotateAroundScript").With<SpriteRenderer>(r => r.sprite = new Sprite("RotateAroundScript")).With<RotateAroundScript>();
        Go("MyDoNotDestroyOnLoad").With<MyDoNotDestroyOnLoad>();
        Go("Test").With<Test>();
    }

    static void CarSelection()
    {
        var selection = Go("SelectionController").AddComponent<SelectionController>();
        // This shares the count with Menu1's sprites and trail particles.
        selection.NumOfCar = NumOfCar;
        selection.Cars = Sprites("Cars", NumOfCar);
        selection.Hower = Sprites("Hower", NumOfCar);
        // The car and its hover image both start on index 0.
        selection.Car = Go("Car").With<Image>(i => i.sprite = selection.Cars[0]);
        selection.CarHower = Go("CarHower").With<Image>(i => i.sprite = selection.Hower[0]);
        selection.PlayBUtton = Go("PlayBUtton").With<Text>(t => t.text = "PLAY");
        selection.Lock = Go("Lock").Off();
        selection.scoretag = Go("scoretag").Off();
        selection.GameSound = Go("GameSound").With<AudioSource>();
        selection.MenuSound = Go("MenuSound").With<AudioSource>();
        selection.Transition = Go("Transition").With<Animator>().Off();
    }

    /// <summary>
    /// A new GameObject adds itself to Engine.Objects, so everything built here is destroyed on the
    /// next load unless it is kept.
    /// </summary>
    static GameObject Go(string name) => new GameObject(name);

    static GameObject Label(string name) => Go(name).With<Text>();

    /// <summary>
    /// The blank sprite carries the object's name, so show prints image=NAME.
    /// </summary>
    static GameObject Picture(string name) => Go(name).With<Image>(i => i.sprite = new Sprite(name));

    /// <summary>
    /// The prefab stays out of the scene. The tag and scale set here are what every copy starts
    /// with.
    /// </summary>
    static GameObject Prefab(string name, string tag, float width, float height)
    {
        var prefab = Engine.Prefab(name).With<Collider2D>();
        prefab.tag = tag;
        prefab.transform.localScale = new Vector3(width, height, 1);
        return prefab;
    }

    /// <summary>
    /// Names take a suffix counted from 0, so Many("Key", 3, …) makes Key0, Key1 and Key2. A count
    /// of 0 gives an empty array.
    /// </summary>
    static GameObject[] Many(string name, int count, Func<string, GameObject> make) =>
        Enumerable.Range(0, count).Select(i => make(name + i)).ToArray();

    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    /// <summary>Gives each GameObject field of the script that is still empty a Text object named after it.</summary>
    static void Labels(MonoBehaviour script)
    {
        // Only public fields whose type is exactly GameObject are filled. Arrays and component
        // fields are skipped.
        foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
        {
            field.SetValue(script, Label(field.Name));
        }
    }

    /// <summary>
    /// With returns the GameObject, not the component, so calls can be chained. The set action runs
    /// after AddComponent, once the component has had its Awake.
    /// </summary>
    static GameObject With<T>(this GameObject o, Action<T> set = null) where T : Component
    {
        var component = o.AddComponent<T>();
        set?.Invoke(component);
        return o;
    }

    /// <summary>
    /// An inactive object gets no Start or Update. FindGameObjectWithTag, click, show and the
    /// physics step also skip it.
    /// </summary>
    static GameObject Off(this GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static GameObject Scaled(this GameObject o, Vector3 scale)
    {
        o.transform.localScale = scale;
        return o;
    }
}
