// The scenes that the engine would load from its scene files, built in code by build index (0 main
// menu, 1 level selection, 2 a level), and what a finger or the player's body does in them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Hands the scenes to the engine and loads the main menu.</summary>
    public static void Start()
    {
        // BuildScene must be set before the first load, because Engine.Load calls it; loading
        // first would call a null delegate.
        Engine.BuildScene = Build;
        Engine.Load(0);
    }

    /// <summary>
    /// Any index other than 0 or 1 builds the same level, so index 2 and index 7 give identical
    /// scenes.
    /// </summary>
    static void Build(int scene)
    {
        if (scene == 0) Menu();
        else if (scene == 1) Selection();
        else Level();
    }

    /// <summary>
    /// The GameObject constructor registers the object in Engine.Objects, so it is part of the
    /// scene at once. A child counts as shown only while its parent is, which is how an inactive
    /// parent hides its buttons from Click and Show.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Button Button(string name, Action onClick, Transform parent = null)
    {
        var button = Add<Button>(name, parent);
        button.onClick = onClick;
        return button;
    }

    /// <summary>
    /// The clip's name is what PlayOneShot writes, as in "Sound: click".
    /// </summary>
    static AudioSource Audio(GameObject o, string clip)
    {
        var audio = o.AddComponent<AudioSource>();
        audio.clip = new AudioClip(clip);
        return audio;
    }

    /// <summary>
    /// The collider is axis-aligned around the position, and size is the full extent, so a box at z
    /// 10 with size 1 spans z 9.5 to 10.5 for Physics.Raycast. The tag is what Enter searches for.
    /// </summary>
    static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
    {
        var o = Obj(name);
        o.tag = tag;
        o.transform.position = position;
        o.AddComponent<BoxCollider>().size = size;
        return o;
    }

    static void Menu()
    {
        // The ad service is a static instance, so these settings outlive scene loads.
        ConsoliAds.Instance.rateUsURL = "market://details?id=com.example.shooter";
        ConsoliAds.Instance.moreFunURL = "market://search?q=pub:Example";
        var o = Obj("MainMenu");
        Audio(o, "click");
        var menu = o.AddComponent<MainMenu>();
        // Built inactive, so its three buttons, which are its children, can be neither seen nor
        // clicked until it is activated.
        var dialog = menu.RateUsDialog = Obj("RateUsDialog", active: false);
        Button("Play", menu.PlayButton);
        Button("Rate Us", menu.RateUsClick);
        Button("More Fun", menu.Morefun);
        Button("Rate Now", menu.Ratenow, dialog.transform);
        Button("Later", menu.RateLater, dialog.transform);
        Button("Never", menu.NeverRate, dialog.transform);
    }

    static void Selection()
    {
        var o = Obj("LevelSelection");
        Audio(o, "click");
        var s = o.AddComponent<LevelSelection>();
        s.Panel1 = Obj("Panel1");
        s.Panel2 = Obj("Panel2");
        s.lockedImages = new GameObject[10];
        s.completedImages = new GameObject[9];
        for (int i = 0; i < 10; i++)
        {
            // x copies i so that each lambda keeps its own index from 0 to 9; a lambda capturing i
            // itself would see 10 after the loop.
            int x = i;
            // Levels 1 to 5 go on Panel1 and 6 to 10 on Panel2, so hiding a panel hides its level
            // buttons and their marks.
            var level = Button("Level " + (i + 1), () => s.Select(x), (i < 5 ? s.Panel1 : s.Panel2).transform);
            s.lockedImages[i] = Obj("Lock " + (i + 1), level.transform);
            if (i < 9) s.completedImages[i] = Obj("Completed " + (i + 1), level.transform, false);
        }
        s.NextButton = Button("Next", s.NextButtonFun);
        s.PreviousButton = Button("Previous", s.PreviousButtonFun);
        s.PreviousButton.interactable = false;
        Button("Back", s.BackButton);
        s.LoadingImage = Obj("LoadingImage", active: false);
        // The bar sits under LoadingImage, which starts inactive, so it is hidden until loading
        // begins; its fill starts at 0.
        s.Loading = Obj("Loading", s.LoadingImage.transform);
        Add<Image>("LoadingBar", s.Loading.transform).fillAmount = 0;
    }

    static void Level()
    {
        var camera = Add<Camera>("Main Camera");
        // The tag lets Camera.main find this camera rather than the map camera.
        camera.gameObject.tag = "MainCamera";
        // Eye height 1.6 matches the enemy's centre, so a ray straight ahead along +z meets the
        // enemy box, which spans y 0.6 to 2.6.
        camera.transform.position = new Vector3(0, 1.6f, 0);
        camera.gameObject.AddComponent<OrbitCam>();
        var gm = Add<GamePlay>("GamePlay");
        gm.LevelCompleteScreen = Obj("LevelComplete", active: false);
        gm.LevelFailScreen = Obj("LevelFailed", active: false);

        var o = Obj("Player");
        o.AddComponent<Animation>();
        o.AddComponent<CharacterController>();
        Audio(o, "reload");
        var p = o.AddComponent<Player>();
        p.gm = gm;
        // The original is hidden under the inactive Prefabs object. Instantiate copies only
        // activeSelf (true) and gives no parent, so each clone is shown.
        p.muzzle = Obj("MuzzleFlash", Obj("Prefabs", active: false).transform);
        p.muzzlePoint = Obj("MuzzlePoint", o.transform);
        p.OutdoorPlane = Obj("OutdoorPlane", active: false);
        p.IndoorPlane = Obj("IndoorPlane", active: false);
        p.bulletCountText = Add<Text>("BulletCount");
        p.shootAudio = Audio(Obj("ShootSound"), "shot");
        p.MissionStatment = Obj("MissionStatement", active: false);
        Button("OK", p.MissionStatmentHide, p.MissionStatment.transform);
        p.ShootButton = Button("Shoot", p.Firee);
        p.shootTarget = Obj("Target", active: false);
        p.MainCamera = camera;
        Button("Jump", p.Jump);
        Button("Zoom In", p.ZoomIn);
        Button("Zoom Out", p.ZoomOut);

        // The wall stands behind the enemy on the same line, and Raycast returns the nearer box,
        // so the enemy is hit first.
        var enemy = Box("Enemy", "Enemy", new Vector3(0, 1.6f, 10), new Vector3(1, 2, 1));
        enemy.AddComponent<Animator>();
        enemy.AddComponent<EnemyScript>();
        Box("Wall", "Untagged", new Vector3(0, 1.6f, 30), new Vector3(200, 200, 1));
        Box("Goal", "PickUp", new Vector3(20, 0, 0), new Vector3(2, 2, 2));
        Box("Pit", "Fall", new Vector3(-20, -2, 0), new Vector3(4, 1, 4));

        var map = Add<Camera>("Map Camera");
        map.transform.position = new Vector3(0, 50, 0);
        // Euler(90, 0, 0) turns the forward axis (0, 0, 1) to (0, -1, 0), so the map camera looks
        // straight down.
        map.transform.rotation = Quaternion.Euler(90, 0, 0);
        map.gameObject.AddComponent<TouchCamera>();
        Obj("ScreenShot").AddComponent<ScreenShot>();
    }

    /// <summary>
    /// Presses a button as a finger would, in the next frame: only where it is shown and can be pressed.
    /// </summary>
    public static void Click(string name)
    {
        // The frame runs first, so the Start of a freshly built scene has run before the button is
        // looked up.
        Engine.Frame();
        // The first active object with that name that holds a Button; FirstOrDefault(b => b) uses
        // the implicit bool, which skips null and destroyed buttons.
        var button = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b);
        if (!button) throw new InvalidOperationException("no button " + name + " on the screen");
        if (!button.interactable) throw new InvalidOperationException(name + " can't be pressed now");
        button.onClick();
    }

    /// <summary>The player enters the trigger with that tag, in the next frame.</summary>
    public static void Enter(string tag)
    {
        Engine.Frame();
        var trigger = Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy)
            .Select(o => o.GetComponent<Collider>()).FirstOrDefault(c => c);
        // The player is found whether or not it is active; only the trigger has to be shown.
        var player = Engine.Objects.FirstOrDefault(o => o.GetComponent<Player>());
        if (!trigger || !player) throw new InvalidOperationException("no " + tag + " trigger here");
        // The collider is passed to OnTriggerEnter on every behaviour of the player object, as a
        // trigger contact would.
        player.SendMessage("OnTriggerEnter", trigger);
    }

    /// <summary>Writes each shown object with its buttons, texts, images and cameras.</summary>
    public static void Show()
    {
        // Hidden objects and the children of hidden parents are skipped; the order is the order of
        // creation.
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var line = o.name;
            var button = o.GetComponent<Button>();
            if (button) line += button.interactable ? " [button]" : " [button, can't be pressed]";
            var text = o.GetComponent<Text>();
            if (text) line += ": " + text.text;
            var image = o.GetComponent<Image>();
            if (image) line += $" filled {image.fillAmount:F2}";
            var camera = o.GetComponent<Camera>();
            if (camera) line += $" at {o.transform.position} turned {Angles(o.transform.rotation)} field of view {camera.fieldOfView} size {camera.orthographicSize:F2}";
            Console.WriteLine(line);
        }
    }

    /// <summary>The rotation as degrees about x, y and z.</summary>
    static string Angles(Quaternion q)
    {
        // These are Euler angles in the order that Quaternion.Euler uses (y yaw, x pitch, z roll).
        // For Euler(90, 0, 0), q = (0.707, 0, 0, 0.707), so 2·w·x = 1 and x = 90. The clamp keeps
        // rounding just past ±1 from turning Asin into NaN.
        float x = MathF.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
        float y = MathF.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
        float z = MathF.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
        // Dividing by Deg2Rad turns radians into degrees.
        return $"({x / Mathf.Deg2Rad:F1}, {y / Mathf.Deg2Rad:F1}, {z / Mathf.Deg2Rad:F1})";
    }
}
