// The start: the host's part, which Unity's scene files and player do in the game. Builds scene 0
// (menus) and scene 1 (gameplay) from the project's real classes, wires their fields as the
// inspector would, runs the frame loop and hands the player's clicks, typed as commands, to the
// handlers. Art is a blank placeholder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MalbersAnimations;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene builders must be registered before LoadScene, which only records the index; the Frame call
// after it runs Engine.Load for scene 0 and the first Start calls, so the commands below can find
// the menu objects.
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame();
// The loop stops when input ends, on the quit command, or once a script calls Application.Quit,
// which sets Engine.Quit; a blank line is skipped.
while (!Engine.Quit && Console.ReadLine() is string line)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) continue;
    try
    {
        switch (word[0])
        {
            case "quit": return;
            // Runs frames covering that many seconds of real time, 0.02 s each: wait 1 steps t
            // through 0.01, 0.03, ... 0.99, so 50 frames run.
            case "wait": Engine.Run(Number(word[1])); break;
            // Prints the PlayerPrefs file as stored, one key=value per line, or nothing before the
            // first SetInt has written it.
            case "prefs": Console.Write(File.Exists(PlayerPrefs.path) ? File.ReadAllText(PlayerPrefs.path) : ""); break;
            // The object name is all the remaining words, so names with spaces work.
            case "show": Show(Named(string.Join(' ', word[1..]))); break;
            // Here the object name is one word and the method is the next. Any further words form
            // one argument. The Frame afterwards lets the click's effects run, such as Start on
            // newly shown objects or a requested scene load.
            case "click": Click(Named(word[1]), word[2], word.Length > 3 ? string.Join(' ', word[3..]) : null); Engine.Frame(); break;
            // Everything between the command and the last three numbers is the name: move Home
            // Position 0 0 -100 moves that object, and shifts its children by the same amount.
            case "move": Named(string.Join(' ', word[1..^3])).transform.position = new Vector3(Number(word[^3]), Number(word[^2]), Number(word[^1])); Engine.Frame(); break;
            // Setting Slider.value invokes its onValueChanged, so this drives whatever the scene
            // wired there.
            case "set": Named(string.Join(' ', word[1..^1])).GetComponent<Slider>().value = Number(word[^1]); Engine.Frame(); break;
            default: Console.WriteLine($"unknown command: {word[0]}"); break;
        }
    }
    catch (Exception e)
    {
        // A bad command only prints its message: a missing word (index out of range), a number
        // that won't parse or an unknown object. Exceptions thrown by the clicked method arrive
        // unwrapped, so their own message shows.
        Console.WriteLine(e.Message);
    }
}

// Invariant culture makes 1.5 parse the same under any system locale.
static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

// Engine.Find returns the first object with exactly that name. It searches only the loaded scene's
// objects, since loading clears the list.
static GameObject Named(string name) => Engine.Find(name) ?? throw new ArgumentException($"no object named {name}");

// Goes through the object's components in the order they were added, Transform first. It calls the
// first instance method, public or not, whose name matches and which takes one parameter when an
// argument is given and none otherwise; other overloads are passed over. A GameObject parameter
// receives the object of that name, and any other type goes through Convert.ChangeType, so the
// word 3 becomes an int for an int parameter.
static void Click(GameObject target, string method, string arg)
{
    foreach (var component in target.GetComponents<Component>())
    {
        var m = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) continue;
        var type = arg == null ? null : m.GetParameters()[0].ParameterType;
        var args = arg == null ? null : new[] { type == typeof(GameObject) ? Named(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
        m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        return;
    }
    // Reached only when no component has such a method; nothing is called.
    Console.WriteLine($"{target.name} has no {method}");
}

// Prints activeSelf, not activeInHierarchy, so a shown child of a hidden parent reads active.
static void Show(GameObject target)
{
    var t = target.transform;
    Console.WriteLine($"{target.name}: {(target.activeSelf ? "active" : "inactive")}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}");
    if (t.childCount > 0) Console.WriteLine("  children: " + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name)));
    const BindingFlags own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
    foreach (var c in target.GetComponents<Component>().Where(c => c is not Transform))
    {
        // DeclaredOnly lists just the public fields and properties the component's own class
        // declares; inherited ones such as Behaviour.enabled are left out, which is why enabled is
        // added by hand below.
        var values = c.GetType().GetFields(own).Select(f => (f.Name, f.GetValue(c)))
            .Concat(c.GetType().GetProperties(own).Select(p => (p.Name, p.GetValue(c))));
        if (c is Behaviour b) values = values.Prepend(("enabled", b.enabled));
        Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", values.Select(v => $"{v.Name}={Text(v.Item2)}")));
    }
}

// Scene objects and assets print by name and arrays by length only. Wired delegates such as
// Slider.onValueChanged print as (wired), and numbers and vectors in invariant form.
static string Text(object value) => value switch
{
    null => "none",
    UnityEngine.Object o => o.name,
    Array a => $"[{a.Length}]",
    Delegate => "(wired)",
    IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
    _ => value.ToString(),
};

/// <summary>The two scenes, as their scene files would hold them.</summary>
public static class Scenes
{
    /// <summary>
    /// Maps build indexes to builders; the builders run later, inside Engine.Load, while
    /// Engine.Building is set.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = Menus;
        Engine.Scenes[1] = Gameplay;
    }

    /// <summary>
    /// Position is set before the parent, so at is a world position; the parent setter does not
    /// move the object. SetActive during building does no lifecycle work: Load afterwards starts
    /// only the active root objects and, through them, their active children.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, Vector3 at = default)
    {
        var o = new GameObject(name);
        o.transform.position = at;
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    static void Menus()
    {
        var camera = Make("MainCamera", at: new Vector3(0, 5, -10));
        camera.AddComponent<Camera>();
        var black = Make("BlackScreen");
        black.AddComponent<RectTransform>();
        black.AddComponent<Image>();
        var loading = Make("Loading", active: false);
        var mainMenu = Make("MainMenu");
        var shop = Make("HorseShop", active: false);
        var missions = Make("MissionSelect", active: false);
        var settings = Make("Settings", active: false);

        // Five horse stations 100 units apart on x, each with four heart points: horse 2 uses
        // HeartPoint8 to HeartPoint11, at x 198.5 to 201.5.
        var spots = new GameObject[5];
        var horses = new GameObject[5];
        var heartPoints = new GameObject[20];
        for (int i = 0; i < 5; i++)
        {
            spots[i] = Make("HorseSpot" + i, at: new Vector3(100 * i, 5, 50));
            horses[i] = Make("Horse" + i, at: new Vector3(100 * i, 0, 60));
            horses[i].AddComponent<Animator>();
            for (int j = 0; j < 4; j++) heartPoints[4 * i + j] = Make("HeartPoint" + (4 * i + j), at: new Vector3(100 * i + j - 1.5f, 3, 58));
        }

        var panal = mainMenu.AddComponent<PanalController>();
        panal.Current = mainMenu;
        panal.Next = shop;
        panal.BlackScreen = black;
        panal.MainCamera = camera;
        panal.CameraPsition = spots[0];

        var utill = Make("Utill").AddComponent<MainUtill>();
        utill.AS = utill.gameObject.AddComponent<AudioSource>();
        // The clips carry only a name, which AudioSource.Play prints.
        utill.ACC = new[] { new AudioClip { name = "click" }, new AudioClip { name = "purchase" } };
        utill.BlackScreen = black;
        utill.Setting = settings;
        utill.Exit = Make("ExitDialog", active: false);

        var set = settings.AddComponent<setting>();
        set.SoundOn = Make("SoundOn", settings);
        set.SoundOf = Make("SoundOf", settings);
        set.UITick = Make("UITick", settings);
        set.SteeringTick = Make("SteeringTick", settings);
        set.TiltTick = Make("TiltTick", settings);

        var shopping = shop.AddComponent<VehicalSelection>();
        shopping.Current = shop;
        shopping.Next = missions;
        shopping.Back = mainMenu;
        shopping.BlackScreen = black;
        // The third argument is active, so these start hidden under the shop.
        shopping.insufficent = Make("Insufficient", shop, false);
        shopping.Busues = spots;
        shopping.Horses = horses;
        // One price per horse index, with Horse0 free.
        shopping.VehicalPrices = new[] { 0, 1000, 2000, 3000, 5000 };
        shopping.userCoin = Make("ShopCoins", shop).AddComponent<Text>();
        shopping.priceTxt = Make("Price", shop).AddComponent<Text>();
        shopping.priceTxt.text = "0";
        shopping.Lock = Make("Lock", shop, false);
        shopping.UnlockBtn = Make("UnlockBtn", shop, false);
        shopping.LeftBtn = Make("LeftBtn", shop, false);
        shopping.RightBtn = Make("RightBtn", shop);
        shopping.MainCamera = camera;
        // An empty marker at the camera's starting point, separate from the HorseSpot markers.
        shopping.CameraPsition = Make("MenuSpot", at: camera.transform.position);

        // The heart prefab is an asset, not part of the scene.
        var heart = Make("Heart");
        // Outside Engine.Objects, the template is never found by name and never gets Awake, Start
        // or Update; Instantiate copies it back into the scene.
        Engine.Objects.Remove(heart);
        // With duration 1.5, each copy's ParticleSystem.IsAlive turns false 1.5 seconds of game
        // time after the copy is enabled.
        heart.AddComponent<ParticleSystem>().duration = 1.5f;
        heart.AddComponent<CFX_AutoDestructShuriken>();
        var hearts = shop.AddComponent<HeartSpawner>();
        hearts.HeartPrefab = heart;
        hearts.HeartPositions = heartPoints;
        hearts.HorseSelection = shopping;

        var levels = missions.AddComponent<LevelSelection>();
        levels.Current = missions;
        levels.Next = mainMenu;
        levels.Back = shop;
        levels.BlackScreen = black;
        levels.loading = loading;
        levels.userCoin = Make("MissionCoins", missions).AddComponent<Text>();
        levels.Panel1 = Make("Panel1", missions);
        levels.Panel2 = Make("Panel2", missions, false);
        levels.Buttons = new GameObject[20];
        // Twenty buttons: Mission0 to Mission9 go under Panel1 and Mission10 to Mission19 under
        // the hidden Panel2, each with its own Label and Lock child.
        for (int i = 0; i < 20; i++)
        {
            var button = levels.Buttons[i] = Make("Mission" + i, i < 10 ? levels.Panel1 : levels.Panel2);
            button.AddComponent<Button>();
            Make("Label" + i, button);
            Make("Lock" + i, button);
        }
    }

    static void Gameplay()
    {
        Make("MainCamera", at: new Vector3(0, 10, -30)).AddComponent<Camera>();
        var game = Make("Gameplay").AddComponent<GameplayController>();
        // Mission i gets 60 + 10i seconds: 60 for mission 0, 250 for mission 19.
        game.MissionTime = Enumerable.Range(0, 20).Select(i => 60f + 10 * i).ToArray();
        game.TimeTXT = Make("TimeText").AddComponent<Text>();
        game.PlayerSlider = Make("PlayerSlider").AddComponent<Slider>();
        // Wired so that the set command on PlayerSlider reaches GameplayController.OnSliderChange.
        game.PlayerSlider.onValueChanged = game.OnSliderChange;
        game.FirstVideo = Make("FirstVideo", active: false);
        game.PausePanal = Make("PausePanel", active: false);
        game.MissionCompletePanal = Make("CompletePanel", active: false);
        game.MissionFailedPanal = Make("FailedPanel", active: false);
        game.LoadingPanal = Make("LoadingPanel", active: false);
        game.ReachedPanal = Make("ReachedPanel", active: false);
        game.InstructionsPanal = Make("InstructionsPanel", active: false);
        game.Instructions = Enumerable.Range(0, 10).Select(i => Make("Instruction" + i, game.InstructionsPanal, false)).ToArray();
        // Four spots, at x = -450, -150, 150 and 450.
        game.HorsePositions = Enumerable.Range(0, 4).Select(i => Make("HorsePosition" + i, at: new Vector3(300 * i - 450, 0, 300))).ToArray();
        game.GrassObj = Make("Grass", active: false);

        // HorseObj and Horse1 are the same object.
        game.HorseObj = game.Horse1 = Make("Horse1", active: false);
        game.CatchingMission = game.Horse1.AddComponent<MissionHandler>();
        game.CatchingMission.HorseAnimal = game.Horse1.AddComponent<Animal>();
        game.Horse1.AddComponent<HorseHelper>();

        game.HorseAndCart = Make("HorseAndCart", active: false);
        game.SingleHorse = game.HorseAndCart.AddComponent<PullingHorses>();
        var farm = game.FarmMission = game.HorseAndCart.AddComponent<ArrowHelper>();
        farm.HorseAnimal = game.HorseAndCart.AddComponent<Animal>();
        // HorseAndCart sits at the origin, so these world positions are also the offsets from it,
        // and moving the rig carries Rider and Arrow along.
        farm.Rider = Make("Rider", game.HorseAndCart, at: new Vector3(0, 2, 0));
        farm.ArrowObj = Make("Arrow", game.HorseAndCart, at: new Vector3(0, 4, 0));
        farm.Destinations = new[] { Make("FarmA", at: new Vector3(200, 0, 0)), Make("FarmB", at: new Vector3(-200, 0, 0)) };
        // The name contains a space. show and move accept it, but click does not, because click
        // takes the name from a single word.
        farm.HomePosition = Make("Home Position", at: new Vector3(0, 0, -200));

        var skins = Make("HorseSkins").AddComponent<AnimationHelper>();
        skins.CatchingHorse = game.Horse1.AddComponent<SkinnedMeshRenderer>();
        skins.AnimationHorse = Make("VideoHorse", game.FirstVideo).AddComponent<SkinnedMeshRenderer>();
        skins.HorseTextures = new[] { new Texture { name = "Bay" }, new Texture { name = "Grey" }, new Texture { name = "Black" } };

        // Effects and AI helpers, where the game uses them.
        var sparkles = Make("Sparkles", at: new Vector3(0, 1, 20));
        sparkles.AddComponent<CFX2_AutoRotate>();
        var help = sparkles.AddComponent<CFX_InspectorHelp>();
        help.Locked = true;
        help.Title = "Sparkles";
        Make("EffectCamera", at: new Vector3(0, 3, 10)).AddComponent<CFX_Demo_RotateCamera>().rotationCenter = sparkles.transform;
        var burst = Make("Burst", at: new Vector3(20, 1, 20));
        burst.AddComponent<CFX_AutodestructWhenNoChildren>();
        // Spark is Burst's only child and starts at Burst's position. With duration 2, its IsAlive
        // turns false two seconds after it is enabled at scene load.
        var spark = Make("Spark", burst, at: burst.transform.position);
        spark.AddComponent<ParticleSystem>().duration = 2;
        spark.AddComponent<CFX_AutoDestructShuriken>();
        spark.AddComponent<CFX_Demo_RandomDir>();
        var wild = Make("WildHorse");
        wild.transform.localScale = new Vector3(2, 2, 2);
        wild.AddComponent<Emerald_AI>().CurrentDetectionRef = Emerald_AI.DetectionType.Visual;
        Make("CombatText", wild, at: new Vector3(0, 2, 0)).AddComponent<CombatText>();
        Make("Projectile", at: new Vector3(0, 1, 5)).AddComponent<ProjectileTimeout>();
    }
}
