// The start: plays Unity's part. It builds the two scenes from the game's own classes, with the
// names, tags and fields the scripts look up and blank placeholder art, and turns typed commands
// into frames, touches, keys, focus, button presses and contacts.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps PlayerPrefs in a text file between runs, so saved progress carries from one session to the
/// next.
/// </summary>
public static class Program
{
    /// <summary>
    /// A relative path, so the file sits in the current working directory; each line reads
    /// key=value with an int value.
    /// </summary>
    const string PrefsFile = "PlayerPrefs.txt";

    public static void Main()
    {
        // Each line must have the key=int shape that the save at the end of Main writes, since the
        // first piece is taken as the key and the second is parsed as an int.
        if (File.Exists(PrefsFile))
            foreach (var pair in File.ReadAllLines(PrefsFile).Select(l => l.Split('=')))
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        // Application.Quit raises quitting, which sets this flag, so the read loop stops after the
        // command that asked to quit.
        bool quit = false;
        Application.quitting += () => quit = true;
        Launch();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Do(line);
        // Values is a SortedDictionary, so the file is rewritten in key order.
        File.WriteAllLines(PrefsFile, PlayerPrefs.Values.Select(p => p.Key + "=" + p.Value));
    }

    public static void Launch()
    {
        // The array position is the scene's build index: BuildLanguageScene ends with
        // LoadScene(1), which picks BuildGameScene.
        Engine.Scenes = new Action[] { BuildLanguageScene, BuildGameScene };
        Engine.Start();
        // The first frame loads the game scene, the second starts it.
        Engine.Run(2 * Engine.FrameTime);
    }

    /// <summary>One typed command, then at least one frame.</summary>
    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An empty or all-space line returns here and runs no frame.
        if (w.Length == 0) return;
        // For every command but wait and swipe, a second word is an object name; those two take a
        // number there instead.
        bool named = w.Length > 1 && w[0] != "wait" && w[0] != "swipe";
        var target = named ? GameObject.Find(w[1]) : null;
        // The word "red" anywhere on the line picks RedBall, otherwise BlueBall; only hit and
        // enter use it, as in "hit LeftWall red".
        var ball = GameObject.Find(w.Contains("red") ? "RedBall" : "BlueBall");
        // An unknown or inactive name skips the command but still falls through to the frame at
        // the end.
        if (named && target == null)
            Console.WriteLine("no active object " + w[1]);
        else switch (w[0])
        {
            // Parsed with the invariant culture so "0.5" reads the same under any locale; wait
            // returns here and adds no extra frame.
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
            case "tap": Engine.Touch(TouchPhase.Began, new Vector2(0, 0)); break;
            // A swipe is one Moved touch whose delta has only a vertical part; for example "swipe
            // 40" gives a delta of (0, 40).
            case "swipe": Engine.Touch(TouchPhase.Moved, new Vector2(0, float.Parse(w[1], CultureInfo.InvariantCulture))); break;
            case "esc": Engine.Key(KeyCode.Escape); break;
            case "focus": Engine.Focus(true); break;
            // The fourth word goes as an int when it parses as one and as a string otherwise:
            // "send OBJECT METHOD 7" passes 7, "send OBJECT METHOD abc" passes "abc".
            case "send" when w.Length > 3: target.SendMessage(w[2], int.TryParse(w[3], out int n) ? n : (object)w[3]); break;
            case "send": target.SendMessage(w[2]); break;
            // hit and enter differ only in the last flag they pass to Engine.Contact, with the
            // chosen ball as the first party.
            case "hit": Engine.Contact(ball, target, false); break;
            case "enter": Engine.Contact(ball, target, true); break;
            case "show": Show(); break;
            // Returns so no frame runs after the quit has been raised.
            case "quit": Application.Quit(); return;
            // An unknown command prints the help and still runs one frame.
            default: Console.WriteLine("commands: wait S, tap, swipe DY, esc, focus, send OBJECT METHOD [ARG], hit NAME [red], enter NAME [red], show, quit"); break;
        }
        // Touches, keys, focus, messages and contacts set above take effect in this single frame.
        Engine.Frame();
    }

    /// <summary>
    /// Prints a snapshot of the game state: score, balls, camera, active menus, texts, lists,
    /// images, buttons and prefs.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("score " + GameManager.Score + " stage " + GameManager.Stage);
        foreach (var name in new[] { "BlueBall", "RedBall" })
        {
            var b = GameObject.Find(name);
            // A ball whose SpriteRenderer is disabled is shown as dead.
            Console.WriteLine(name + " " + b.transform.position + " velocity " + b.GetComponent<Rigidbody2D>().velocity + (b.GetComponent<SpriteRenderer>().enabled ? "" : " dead"));
        }
        var cam = GameObject.FindWithTag("MainCamera");
        // The camera is found by its MainCamera tag; a timeScale of exactly 0 is shown as paused.
        Console.WriteLine("camera " + cam.transform.position + " " + cam.GetComponent<Camera>().backgroundColor + (Time.timeScale == 0 ? " paused" : ""));
        var canvas = GameObject.Find("Canvas").transform;
        // Lists the Canvas children by their own activeSelf flag, so nested panels such as
        // RateMessage are not counted here.
        Console.WriteLine("menus " + string.Join(" ", Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).gameObject).Where(g => g.activeSelf)));
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine("text " + t.name + ": " + t.text);
        foreach (var t in UnityEngine.Object.FindObjectsOfType<TextMesh>()) Console.WriteLine("text " + t.name + ": " + t.text);
        foreach (var r in UnityEngine.Object.FindObjectsOfType<RectTransform>()) Console.WriteLine("list " + r.name + " " + r.anchoredPosition);
        // Images without a sprite are left out.
        foreach (var i in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.sprite != null)) Console.WriteLine("image " + i.name + ": " + i.sprite.name);
        foreach (var b in UnityEngine.Object.FindObjectsOfType<Button>()) Console.WriteLine("button " + b.name + (b.interactable ? "" : " disabled"));
        Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.Values.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// Defaults give an active, untagged object at the origin of its parent, or of the world when
    /// there is no parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root.
        go.transform.parent = parent?.transform;
        // The position is local, so a child's x and y are offsets from its parent; for example END
        // sits 30 above its level root.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and fills its serialized fields from the named values, as a scene file does.</summary>
    static T Add<T>(GameObject go, object fields = null) where T : Component, new() => Fill(go.AddComponent<T>(), fields);

    /// <summary>
    /// Copies each property of the anonymous object onto the field of the same name on T, public or
    /// private.
    /// </summary>
    static T Fill<T>(T c, object fields)
    {
        foreach (var p in fields?.GetType().GetProperties() ?? new PropertyInfo[0])
            typeof(T).GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, p.GetValue(fields));
        return c;
    }

    /// <summary>
    /// Arguments run in the order english, spanish, portuguese, germany, french, korean,
    /// vietnamese, Persian, and all eight are needed.
    /// </summary>
    static Language.lang Texts(params string[] t) => new Language.lang
        { english = t[0], spanish = t[1], portuguese = t[2], germany = t[3], french = t[4], korean = t[5], vietnamese = t[6], Persian = t[7] };

    static void BuildLanguageScene()
    {
        // The codes 1 to 4 given to the TextReaders in the game scene follow the order of these
        // four entries: Play, Levels, Game Over, Paused.
        var language = Add<Language>(Make("Language", tag: "Language"), new
        {
            Texts = new[]
            {
                Texts("Play", "Jugar", "Jogar", "Spielen", "Jouer", "플레이", "Chơi", "بازی"),
                Texts("Levels", "Niveles", "Níveis", "Level", "Niveaux", "레벨", "Cấp độ", "مراحل"),
                Texts("Game Over", "Fin del juego", "Fim de jogo", "Spiel vorbei", "Partie terminée", "게임 오버", "Kết thúc", "پایان بازی"),
                Texts("Paused", "En pausa", "Pausado", "Pausiert", "En pause", "일시 정지", "Tạm dừng", "توقف"),
            },
        });
        // When GEO_URL is set it replaces CountryLookupUrl; unset, the field keeps the value the
        // component gives it.
        var url = Environment.GetEnvironmentVariable("GEO_URL");
        if (url != null) Fill(language, new { CountryLookupUrl = url });
        SceneManager.LoadScene(1);
    }

    static void BuildGameScene()
    {
        // Prefabs sit under an inactive holder, outside the running scene, as Unity keeps assets.
        var assets = Make("Assets", active: false);
        // Seven colors shared by the camera and by every color list of the map.
        var palette = new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.7f, 0.9f), new Color(0.4f, 0.8f, 0.4f), new Color(0.9f, 0.8f, 0.3f),
            new Color(0.6f, 0.4f, 0.9f), new Color(0.9f, 0.5f, 0.2f), new Color(0.3f, 0.3f, 0.3f) };
        // The balls' color sets use the palette in reverse order.
        var shades = palette.Reverse().ToArray();
        // 250 level prefabs, each with END at height 30, DeadLine at 24, FloorText at 2 and one
        // obstacle at 12, all local to the level root.
        var levels = new GameObject[250];
        for (int i = 0; i < levels.Length; i++)
        {
            var root = levels[i] = Make("Level " + (i + 1), assets);
            Add<Collider2D>(Make("END", root, 0, 30, "END"));
            Add<Collider2D>(Make("DeadLine", root, 0, 24, "DeadZone"));
            var floor = Make("FloorText", root, 0, 2);
            Add<Collider2D>(floor);
            Add<TextMesh>(floor);
            Add<FloorText>(floor).GetText(15);
            var obstacle = Make("Obstacle", root, 0, 12, "Obstacle");
            Add<Collider2D>(obstacle);
            Add<SpriteRenderer>(obstacle);
            Add<ObjectDestroyer>(obstacle);
            // The obstacle kind cycles every seven levels: Level 1 (i = 0) gets CenterBox, and
            // Level 10 (i = 9, 9 % 7 = 2) gets an inverted, rotating FallBox.
            switch (i % 7)
            {
                case 0: Add<CenterBox>(obstacle, new { ChangePos = 1.5f, speed = 2f }); break;
                case 1: Add<FallBox>(obstacle, new { ChangePos = 2f, speed = 2f, FirstWait = 0.5f }); break;
                case 2: Add<FallBox>(obstacle, new { ChangePos = 2f, speed = 2f, Invers = true, Rotate = true }); break;
                case 3: Add<GoBackBox>(obstacle, new { ChangePos = 2f, speed = 1f, Angle = true, AngleSpeed = 0.5f }); break;
                case 4: Add<ScaleBox>(obstacle, new { ScaleSpeed = 1f, ScaleRate = 0.5f }); break;
                case 5: Add<ScaleSideBox>(obstacle, new { firstWait = 1f, ScaleRate_X = 1f, ScaleRate_Y = 0.5f }); break;
                // The y bounds of 10 to 14 lie on either side of the obstacle's local height of
                // 12.
                default: Add<RandomMovement>(obstacle, new { moveSpeed = 1f, maxX = 2f, minX = -2f, maxY = 14f, minY = 10f }); break;
            }
        }

        var canvas = Make("Canvas");
        // Panels hang from the Canvas unless a parent is given, and they start inactive.
        GameObject Panel(string name, GameObject parent = null, bool active = false) => Make(name, parent ?? canvas, active: active);
        Text Label(string name, GameObject parent, string text = "") => Add<Text>(Make(name, parent), new { text });
        var font = new Font { name = "EnFont" };
        var otherFont = new Font { name = "OtherFont" };
        // A translated label is a Text tagged "Texts" whose TextReader points back at that Text
        // and holds both fonts.
        void Translated(string name, GameObject parent, int code)
        {
            var text = Label(name, parent);
            text.gameObject.tag = "Texts";
            Add<TextReader>(text.gameObject, new { textCode = code, isUI = true, myText = text, EnFont = font, OtherFont = otherFont });
        }

        // Only the main menu starts active.
        var main = Panel("MainMenu", active: true);
        Add<Animator>(main);
        var play = Panel("PlayMenu");
        var setting = Panel("SettingMenu");
        var gameOver = Panel("GameOverMenu");
        var pause = Panel("PauseMenu");
        var help = Panel("HelpMenu");
        var help2 = Panel("HelpMenu2");
        var challengeOver = Panel("ChallengeOverMenu");
        var message = Panel("MessageMenu");
        Add<Animator>(message);
        Translated("PlayText", main, 1);
        Translated("LevelsText", setting, 2);
        Translated("GameOverText", gameOver, 3);
        Translated("PausedText", pause, 4);
        // The start prompt is a TextMesh outside the Canvas, so its TextReader sets isUI false and
        // uses myMesh instead of myText.
        var startText = Add<TextMesh>(Make("StartText", null, 0, 1, "Texts"));
        Add<TextReader>(startText.gameObject, new { textCode = 1, isUI = false, myMesh = startText, EnFont = font, OtherFont = otherFont });
        // MenuManager sits on the Canvas itself; the extra panels made inline here also hang from
        // the Canvas, and both help texts start fully transparent through alpha 0.
        var menu = Add<MenuManager>(canvas, new
        {
            MainMenu = main, SettingMenu = setting, GameOverMenu = gameOver, PlayMenu = play, PauseMenu = pause,
            HelpMenu = help, HelpMenu2 = help2, ChallengeMenu = Panel("ChallengeMenu"), ChallengeOverMenu = challengeOver,
            ChallengeOverMenuLast = Panel("ChallengeOverMenuLast"),
            PlayLevelText = Label("PlayLevelText", play), LevelNumber = Label("LevelNumber", main), levelCount = Label("levelCount", main),
            Title = Add<Image>(Make("Title", main)), ScorePanel = Panel("ScorePanel", main), BatchMenu = Panel("BatchMenu"),
            MessageMenu = new[] { message, Panel("RateMessage", message), Panel("VideoMessage", message) },
            ExitMenu = Panel("ExitMenu"), ShareMenu = Panel("ShareMenu"),
            RateUsLink = "market://details?id=com.example.game", OtherGamesLink = "market://search?q=pub:Example",
            LevelSelectMenuRect = Add<RectTransform>(Make("LevelList", setting)),
            HelpText1 = Fill(Label("HelpText1", help, "Tap to jump"), new { color = new Color(1, 1, 1, 0) }),
            HelpText2 = Fill(Label("HelpText2", help2, "Reach the end line"), new { color = new Color(1, 1, 1, 0) }),
            VipButton = Add<Button>(Make("VipButton", main)),
        });
        // The eight flag sprites follow the same language order as the Texts entries.
        Add<LanguageManager>(Make("LanguageManager"), new
        {
            FlagImage = Add<Image>(Make("Flag", main)),
            FlagTextures = new[] { "english", "spanish", "portuguese", "german", "french", "korean", "vietnamese", "persian" }.Select(n => new Sprite { name = n }).ToArray(),
        });

        // Every color list of the map gets the same seven-color palette.
        var map = Add<MapGenerator>(Make("MapGenerator"), new
        {
            Levels = levels,
            ObstaclesMaterial = new Material { name = "Obstacles" }, ObstaclesMaterial2 = new Material { name = "Obstacles2" },
            ObstaclesMaterial3 = new Material { name = "Obstacles3" }, WallMaterial = new Material { name = "Wall" },
            BoxMaterial = new Material { name = "Box" }, UnderLevelText = new Material { name = "UnderLevelText" }, EndPointMaterial = new Material { name = "EndPoint" },
            ObstaclesColors = palette, WallsColors = palette, BoxsColors = palette, UnderLevelTextColors = palette, ObstaclesColors2 = palette, ObstaclesColors3 = palette,
            NextText = Label("NextText", play, "Next"), NextText2 = Label("NextText2", play, "level"), NextLine = Add<Image>(Make("NextLine", play)),
            NextTextFinish = Label("NextTextFinish", challengeOver, "Next"), NextText2Finish = Label("NextText2Finish", challengeOver, "level"),
            NextLineFinish = Add<Image>(Make("NextLineFinish", challengeOver)),
            Box1 = Add<SpriteRenderer>(Make("Box1", null, -3, -5)), Box2 = Add<SpriteRenderer>(Make("Box2", null, 3, -5)),
        });

        // Each ball starts kinematic and unsimulated, with a ReviveCircle child whose collider
        // starts disabled.
        MyPlayer Ball(string name, float x, bool blue)
        {
            var b = Make(name, null, x, -2, "Ball");
            Add<Collider2D>(b);
            Add<SpriteRenderer>(b, new { color = blue ? new Color(0.2f, 0.4f, 1f) : new Color(1f, 0.2f, 0.2f) });
            Add<Rigidbody2D>(b, new { gravityScale = 2f, simulated = false, bodyType = RigidbodyType2D.Kinematic });
            var circle = Make("ReviveCircle", b);
            Add<ReviveCircle>(circle);
            return Add<MyPlayer>(b, new
            {
                Velocity = 8f, DirectionVelocity = 2f, DirectionForce = 3f, Map = map, Blue = blue,
                ReviveCircle = Add<Collider2D>(circle, new { enabled = false }), HighLight = Add<SpriteRenderer>(Make("HighLight", b)),
                ColorSet1 = shades, ColorSet2 = shades, ColorSet3 = shades,
            });
        }
        // The balls start side by side, blue at x −0.5 and red at 0.5, both at height −2.
        var bluePlayer = Ball("BlueBall", -0.5f, true);
        var redPlayer = Ball("RedBall", 0.5f, false);
        // The walls stand at x −3 and 3, the same x as the wall light prefabs below.
        Add<Collider2D>(Make("LeftWall", null, -3, 0, "LeftWall"));
        Add<Collider2D>(Make("RightWall", null, 3, 0, "RightWall"));

        // The MainCamera tag on the child is what Show looks up.
        var cam = Make("Cam", tag: "Cam");
        var camera = Add<Camera>(Make("Main Camera", cam, tag: "MainCamera"));
        // The DeadZone is a child of the camera holder, so it stays 8 below the camera as the
        // camera moves.
        Add<Collider2D>(Make("DeadZone", cam, 0, -8, "DeadZone"));
        // The camera follows the blue ball.
        Add<CameraManager>(cam, new { Target = bluePlayer.transform, MainCamera = camera, Colors = palette });

        // Effects are prefabs under the inactive Assets holder; the wall lights' x of −3 and 3 is
        // what AudioFxManager reads back as each light's x.
        GameObject Effect(string name, float x = 0)
        {
            var e = Make(name, assets, x);
            Add<ObjectDestroyer>(e);
            return e;
        }
        var af = Make("AF", tag: "AF");
        Add<AudioFxManager>(af, new
        {
            Source = Add<AudioSource>(af),
            TapSound = new AudioClip { name = "tap" }, BallContactSound = new AudioClip { name = "ball contact" },
            ExplodeSound = new AudioClip { name = "explode" }, EndSound = new AudioClip { name = "end" },
            WinSound = new AudioClip { name = "win" }, WallSound = new AudioClip { name = "wall" },
            ExplodeEffect = Effect("Explosion"), EndEffectPrefab = Effect("EndEffect"), WinEffectPrefab = Effect("WinEffect"),
            LeftWallLight = Effect("LeftWallLight", -3), RightWallLight = Effect("RightWallLight", 3),
        });
        Add<SocialManager>(Make("Social"));
        Add<AdManager>(Make("AdManager"));
        Add<MyAnalytics>(Make("MyAnalytics"));
        Add<Purchaser>(Make("IAPPanel"));

        // GameManager needs both players, the menu and the map, so it is built last.
        var gameManager = Add<GameManager>(Make("GameManager"), new { Player = bluePlayer, Player2 = redPlayer, MenuManager = menu, Map = map });
        // Each player's RedBall field holds the other ball: blue gets red and red gets blue.
        Fill(bluePlayer, new { GameManager = gameManager, RedBall = redPlayer });
        Fill(redPlayer, new { GameManager = gameManager, RedBall = bluePlayer });
    }
}
