// The start: does the engine's part on the engine stand-in. It builds the three levels in code, as their
// scenes would hold them (art is blank), loads the menu and plays the commands read from standard input.
using System;
using System.Globalization;
using System.Linq;
using Gamekit2D;
using SpriteShatter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each level's objects in code; Register makes index 0 the menu, 1 the playable level and 2
/// the ending, the indices that Application.LoadLevel takes.
/// </summary>
public static class Levels
{
    public static void Register()
    {
        // As the second name, "Ground" becomes layer 1, the layer Ground gives its objects, so
        // LayerMask.GetMask("Ground") comes to 1 << 1 = 2; Register must run once, before the
        // first LoadLevel, which indexes Application.levels.
        LayerMask.names.Add("Ground");
        Application.levels.AddRange(new Action[] { Menu, Level, End });
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y);
        obj.transform.parent = parent?.transform;
        return obj;
    }

    /// <summary>
    /// Width and height are full sizes of a box centred on (x, y); a trigger box reports overlaps
    /// with a body's box but neither blocks nor holds it up.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        var obj = Make(name, x, y);
        var box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return obj;
    }

    // Ground, platforms: tag and layer Ground, so that the player stands and jumps on them.
    static GameObject Ground(string name, float x, float y, float width, float height)
    {
        var obj = Box(name, x, y, width, height);
        obj.tag = "Ground";
        obj.layer = 1;
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }

    static UnityEvent Event(UnityAction call)
    {
        var e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    static void Button(string name, GameObject parent, UnityAction call) => Make(name, 0, 0, parent).AddComponent<Button>().onClick.AddListener(call);

    /// <summary>
    /// The player starts at (0, 0.5) with the default 1×1 box, so its bottom edge rests on the
    /// level ground's top at y 0; both ground probes are 0.6 long.
    /// </summary>
    static GameObject Player()
    {
        var player = Make("Player", 0, 0.5f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var control = player.AddComponent<PlayerController>();
        control.checkGroundlength = 0.6f;
        control.jumpforce = 400;
        player.AddComponent<ChangePosition>();
        player.AddComponent<GroundChecker>().length = 0.6f;
        return player;
    }

    /// <summary>
    /// The sound manager is named "SceneManager" but tagged "Scenemanager", the tag the tests count
    /// it by; its clips are named only so that Show can print which one played.
    /// </summary>
    static void Menu()
    {
        var manager = Make("SceneManager", 0, 0);
        manager.tag = "Scenemanager";
        manager.AddComponent<AudioSource>();
        var scene = manager.AddComponent<SceneController>();
        scene.deathSound = new AudioClip { name = "death" };
        scene.jumpSound = new AudioClip { name = "jump" };
        scene.camSound = new AudioClip { name = "cam" };
        var canvas = Make("Canvas", 0, 0);
        var menu = Make("Menu", 0, 0, canvas);
        Button("Start", menu, scene.startGame);
        Button("About", menu, scene.openAbout);
        var about = Make("AboutPanel", 0, 0, canvas);
        Button("Close", about, scene.closeAbout);
        // During a build SetActive(false) only clears the flag, and Load's enabling skips children
        // that are off, so the panel and its Close button start inactive, with no Awake or
        // OnEnable until something activates them.
        about.SetActive(false);
    }

    /// <summary>
    /// The ground runs from x −10 to 80 with its top at y 0, and the course goes left to right:
    /// CamZone at 5, platforms at 10, 14 and 18, spikes at 23, a moving platform at 30, rain over
    /// 36 to 44, the portal at 48 and two sections beyond.
    /// </summary>
    static void Level()
    {
        var change = Player().GetComponent<ChangePosition>();
        Ground("Ground", 35, -1, 90, 2);
        var zone = Box("CamZone", 5, 1, 2, 3, true);
        var sound = zone.AddComponent<reload>();
        var cam = zone.AddComponent<CamereChange>();
        // Entering the 2×3 zone plays the cam sound and calls LoveChange(0.5), leaving calls
        // LoveChange(2); the tests expect the player's scale to go to 0.5 and back to 1.
        cam.OnEnter = Event(() =>
        {
            sound.playCamSound();
            change.LoveChange(0.5f);
        });
        cam.OnExit = Event(() => change.LoveChange(2));
        Ground("OneTime", 10, 1, 2, 0.5f).AddComponent<onetimeplatform>();
        Ground("Breakable", 14, 1, 2, 0.5f).AddComponent<breakablePlatform>();
        Ground("Moveable", 18, 1, 2, 0.5f).AddComponent<breakablePlatform>().Ptype = breakablePlatform.Type.moveable;
        Box("Spikes", 23, 0.25f, 2, 0.5f, true).AddComponent<DeadRegion>();
        var platform = Ground("MovePlatform", 30, 1.5f, 2, 0.5f).AddComponent<MovePlatform>();
        platform.wayPoint = new[] { Make("Waypoint0", 27, 1.5f).transform, Make("Waypoint1", 33, 1.5f).transform };
        platform.speed = 2;
        var rain = Make("Rainmaker", 40, 8).AddComponent<Rainmaker>();
        rain.bound1 = Make("Bound1", 36, 8).transform;
        rain.bound2 = Make("Bound2", 44, 8).transform;
        rain.frequency = 1;
        // The template is a Prefab, kept out of Application.objects, so it runs no frames and Find
        // can't see it; only its Instantiate copies, named "Raindrop(Clone)", take part in the
        // level.
        var drop = GameObject.Prefab("Raindrop");
        drop.AddComponent<raindrop>();
        drop.AddComponent<SpriteRenderer>();
        drop.AddComponent<Rigidbody2D>();
        rain.rainTemplate = new() { drop };
        // The portal is a 1×3 trigger over x 47.5 to 48.5 whose entry moves the player to the
        // empty PortalExit object at x 52; its OnExit is an empty event, which invokes nothing.
        var exit = Make("PortalExit", 52, 1).transform;
        var portal = Box("Portal", 48, 1, 1, 3, true).AddComponent<CamereChange>();
        portal.OnEnter = Event(() => change.ChangeThePosition(exit));
        portal.OnExit = new UnityEvent();
        var first = Make("Section1", 55, 0);
        var second = Make("Section2", 65, 0);
        // Each section holds a 1×1 trigger boundary, the first naming Section2 as the next camera,
        // the second naming level 2; Section2 is switched off during the build, so it and its
        // boundary start inactive.
        var boundary = Make("RightBoundary", 60, 1, first);
        boundary.AddComponent<BoxCollider2D>().isTrigger = true;
        boundary.AddComponent<RightBoundary>().nextCam = second;
        boundary = Make("RightBoundary", 70, 1, second);
        boundary.AddComponent<BoxCollider2D>().isTrigger = true;
        boundary.AddComponent<RightBoundary>().nextlevel = 2;
        second.SetActive(false);
        Make("Left", 0, 0).AddComponent<PlayerInput>().inputType = PlayerInput.InputType.left;
        Make("Right", 0, 0).AddComponent<PlayerInput>().inputType = PlayerInput.InputType.right;
        Make("Jump", 0, 0).AddComponent<PlayerInput>().inputType = PlayerInput.InputType.jump;
    }

    /// <summary>
    /// The body is what lets this trigger report overlaps, since the physics only checks boxes that
    /// have a body, and its zero gravity scale keeps it from being pulled down.
    /// </summary>
    static GameObject Cleaner(string name, float x, float y, float waitTime)
    {
        var cleaner = Box(name, x, y, 4, 4, true);
        cleaner.AddComponent<Rigidbody2D>().gravityScale = 0;
        var sweep = cleaner.AddComponent<ScreenCleanner>();
        sweep.time = 8;
        sweep.waitTime = waitTime;
        return cleaner;
    }

    /// <summary>
    /// The ending's ground spans x −10 to 60 with a 1×10 wall at its right end; the follower, with
    /// no box or body, starts 6 units behind the player, and FinalCleaner stays hidden until
    /// something activates it.
    /// </summary>
    static void End()
    {
        var player = Player();
        Ground("Ground", 25, -1, 70, 2);
        Ground("Wall", 60, 4, 1, 10);
        var follower = Make("Follower", -6, 0.5f);
        follower.AddComponent<SpriteRenderer>();
        var animator = follower.AddComponent<Animator>();
        var follow = follower.AddComponent<Follower>();
        follow.player = player.transform;
        follow.speed = 2;
        Cleaner("ScreenCleaner", -30, 10, 60);
        follow.finalCleanner = Cleaner("FinalCleaner", -5, 3, 1);
        follow.finalCleanner.SetActive(false);
        // Solid 1×1 boxes at height 3, on layer 0 with the default tag, so they are neither Ground
        // layer nor Ground tag.
        foreach (var x in new[] { 10, 20, 30 })
        {
            var shard = Box("Shatter", x, 3, 1, 1);
            shard.AddComponent<SpriteRenderer>();
            shard.AddComponent<Shatter>();
        }
        var hug = Make("Hug", 45, 1);
        Button("Replay", hug, hug.AddComponent<reload>().reloadGame);
        hug.SetActive(false);
        var cutscene = Box("Cutscene", 40, 1, 2, 3, true).AddComponent<FinalCutscene>();
        cutscene.follower = animator;
        cutscene.hug = hug;
    }
}

public static class Program
{
    /// <summary>
    /// The invariant culture makes float.Parse and the printed numbers use a dot whatever the
    /// machine's locale.
    /// </summary>
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Levels.Register();
        Application.LoadLevel(0);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A line is either keys, as "D 30" (D held for 30 frames), "AW" (one frame with A and
            // W) or "- 5" (five frames with no key), or a verb with an object name: "click Start",
            // "down Left", "up Left", "exit Left", "send Follower endgame" or "send NAME METHOD
            // NUMBER".
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
                continue;
            var target = word.Length > 1 ? GameObject.Find(word[1]) : null;
            var pointer = new PointerEventData();
            bool keys = word[0].All(k => "ADWJR-".Contains(k));
            try
            {
                if (keys && word.Length < 3)
                {
                    // Held keys stay set until the next key line; GetKeyDown is true only in the
                    // first of these frames, and only if the key wasn't held at the end of the
                    // frame before, since each frame's end copies held into last.
                    Input.held = new(word[0].Where(k => k != '-').Select(k => Enum.Parse<KeyCode>(k.ToString())));
                    // A count of 0 or less runs no frames; one that doesn't parse throws and is
                    // reported below.
                    for (int i = word.Length > 1 ? int.Parse(word[1]) : 1; i > 0; i--)
                        Application.Frame();
                }
                else if (keys || word.Length < 2 || !new[] { "click", "down", "up", "exit", "send" }.Contains(word[0]))
                    Console.WriteLine($"can't read: {line}");
                else if (target == null)
                    Console.WriteLine($"no active object {word[1]}");
                else if (word[0] == "click")
                    target.GetComponent<Button>().onClick.Invoke();
                else if (word[0] == "down")
                    target.GetComponent<IPointerDownHandler>().OnPointerDown(pointer);
                else if (word[0] == "up")
                    target.GetComponent<IPointerUpHandler>().OnPointerUp(pointer);
                else if (word[0] == "exit")
                    target.GetComponent<IPointerExitHandler>().OnPointerExit(pointer);
                else if (word[0] == "send" && word.Length > 2)
                    target.SendMessage(word[2], word.Length > 3 ? float.Parse(word[3]) : null);
                else
                    Console.WriteLine($"can't read: {line}");
            }
            catch (Exception e)
            {
                // A missing component gives a NullReferenceException, reported here like a bad
                // number, and the loop goes on; what a message throws inside the engine's Send
                // goes to standard error instead.
                Console.WriteLine($"can't do: {line} ({e.Message})");
            }
            Show();
        }
    }

    /// <summary>
    /// One line per active object in creation order, such as "  Player (0.00, 0.50) v=(0.00, 0.00)
    /// Grounded": position, then velocity, set animator flags among five, flipX, alpha other than
    /// 1, a hidden sprite, the last clip played and an x scale other than 1, each only where the
    /// component exists.
    /// </summary>
    static void Show()
    {
        Console.WriteLine($"level {Application.loadedLevel}  t={Time.time:0.00}");
        foreach (var obj in Application.objects.Where(o => o.activeInHierarchy))
        {
            var p = obj.transform.position;
            var line = $"  {obj.name} ({p.x:0.00}, {p.y:0.00})";
            var body = obj.GetComponent<Rigidbody2D>();
            if (body != null)
                line += $" v=({body.velocity.x:0.00}, {body.velocity.y:0.00})";
            var animator = obj.GetComponent<Animator>();
            if (animator != null)
                line += string.Concat(new[] { "Run", "Grounded", "Jump", "Hurt", "end" }.Where(animator.GetBool).Select(s => " " + s));
            var sprite = obj.GetComponent<SpriteRenderer>();
            if (sprite != null)
                line += (sprite.flipX ? " flipX" : "") + (sprite.color.a != 1 ? $" alpha={sprite.color.a:0.00}" : "") + (sprite.enabled ? "" : " hidden");
            // played keeps the last clip until another plays, so the note repeats in every later
            // print.
            if (obj.GetComponent<AudioSource>()?.played is AudioClip clip)
                line += " played " + clip.name;
            if (obj.transform.localScale.x != 1)
                line += $" scale={obj.transform.localScale.x:0.00}";
            Console.WriteLine(line);
        }
    }
}
