// The example host: does the engine's part. It builds each scene's objects in code, sends Awake,
// Start, Update and OnMouseDown, steps time and loads scenes, fed with one event a line on
// standard input. After each event it prints the scene, standing in for the renderer.
using System;
using System.Linq;
using UnityEngine;

static class Host
{
    /// <summary>
    /// Sets the Level 1 to Level 9 scene names that Load accepts, after Title, Main Menu and Game
    /// Over, and the number of level buttons on the map.
    /// </summary>
    const int PlayableLevels = 9;
    static readonly string[] Scenes = new[] { "Title", "Main Menu", "Game Over" }
        .Concat(Enumerable.Range(1, PlayableLevels).Select(level => "Level " + level)).ToArray();

    static void Main()
    {
        Start();
        Show();
        // The loop ends at end of input, or once a script has called Application.Quit, which sets
        // quitting.
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
        {
            Handle(line);
            Show();
        }
        if (Application.quitting) Console.WriteLine("quit");
    }

    /// <summary>Starts the game afresh on Title, with empty prefs.</summary>
    internal static void Start()
    {
        // Clearing every object also drops the kept ones, so the next Load finds none kept and
        // rebuilds them through BuildKept.
        GameObject.all.Clear();
        PlayerPrefs.DeleteAll();
        Application.quitting = false;
        Load("Title");
    }

    internal static void Handle(string line)
    {
        // Splits off only the event word, so the argument may hold spaces, as in the object name
        // "Score Text".
        var words = line.Split(' ', 2);
        switch (words[0])
        {
            // Find gives the first object of that name, or null, and then the click does nothing.
            case "click": GameObject.Find(words[1])?.SendMessage("OnMouseDown"); break;
            // The key stays down only for the one frame run below, because Frame clears it after
            // Update.
            case "key": Input.keyDown = Enum.Parse<KeyCode>(words[1]); break;
            case "wait":
                // Runs 0.125-second frames until game time reaches the target, so "wait 1" runs 8
                // frames and "wait 0" runs none; the return skips the single frame that every
                // other event gets.
                for (float end = Time.time + float.Parse(words[1]); Time.time < end;) Frame();
                return;
            // This event and the next one need a Level scene, where Score Text and GameManager
            // exist.
            case "score": GameObject.Find("Score Text").GetComponent<TextMesh>().text = words[1]; break;
            case "jellies": GameManager.instance.totalNoOfJellies = int.Parse(words[1]); break;
            case "nomoves": PlayerPrefs.SetString("NOMOVES", "TRUE"); break;
            default: Console.WriteLine("unknown event: " + line); return;
        }
        Frame();
    }

    static void Frame()
    {
        // Updates a snapshot, so objects made or removed during Update don't disturb the loop; new
        // objects get their first Update in the next frame.
        foreach (var g in GameObject.all.ToList()) g.SendMessage("Update");
        Input.keyDown = null;
        // Time moves on before invokes run, so an Invoke with zero delay made during this Update
        // fires in this same frame.
        Time.time += Time.deltaTime;
        MonoBehaviour.RunDueInvokes();
        // A LoadLevel made during the frame takes effect only here, after all Updates and invokes.
        if (Application.levelToLoad != null) Load(Application.levelToLoad);
    }

    internal static void Load(string scene)
    {
        // Cleared first, so a load is not repeated in the next frame, even for an unknown name.
        Application.levelToLoad = null;
        if (!Scenes.Contains(scene))
        {
            Console.WriteLine("no scene named " + scene);
            return;
        }
        Application.loadedLevelName = scene;
        // Objects marked by DontDestroyOnLoad, and their children, survive; all others go.
        GameObject.all.RemoveAll(g => !g.kept);
        var kept = GameObject.all.ToList();
        if (kept.Count == 0) BuildKept();
        if (scene == "Title") BuildTitle();
        else if (scene == "Main Menu") BuildMainMenu();
        else if (scene == "Game Over") BuildGameOver();
        else if (scene.StartsWith("Level ")) BuildLevel(int.Parse(scene.Substring(6)));
        // Only new objects are woken: every Awake runs before any Start, and kept objects never
        // get Awake or Start again.
        var built = GameObject.all.Except(kept).ToList();
        built.ForEach(g => g.SendMessage("Awake"));
        built.ForEach(g => g.SendMessage("Start"));
    }

    static void BuildKept()
    {
        // KeepAlive is added first, so its Awake loads the level data before the other scripts on
        // this object wake; its DontDestroyOnLoad keeps the object from the next load on.
        var keep = Obj("KeepAlive");
        keep.AddComponent<KeepAlive>();
        // The buttonClick child survives loads because kept follows the parent chain.
        keep.AddComponent<SoundFxManager>().buttonClick = Obj("buttonClick", keep.transform).AddComponent<AudioSource>();
        keep.AddComponent<GamePrefabs>().starParticles = Prefab("starParticles");
        keep.AddComponent<GoogleAnalyticsGRAFT>().googleAnalytics = keep.AddComponent<GoogleAnalyticsV3>();
    }

    static void BuildTitle()
    {
        Obj("ExitButton").AddComponent<ExitButton>();
        BuildBoard();
        foreach (var name in new[] { "PlayButton", "btnRateNow", "btnRateLater", "btnRateNever" })
            Obj(name).AddComponent<PlayButtons>();
    }

    static void BuildMainMenu()
    {
        var btnSprites = Enumerable.Range(0, 4).Select(i => new Sprite { name = "btnSprite" + i }).ToArray();
        for (int level = 1; level <= PlayableLevels; level++)
        {
            // Each level button is named by its number and placed at y equal to that number.
            var button = Obj(level + "", new Vector3(0, level, 0));
            var script = button.AddComponent<LevelButton>();
            script.levelNo = level;
            script.btnSprites = btnSprites;
            Obj("imgLEVEL", button.transform).AddComponent<SpriteRenderer>();
        }
        BuildBoard();
        Obj("PlayLevel").AddComponent<PlayButtons>();
        Obj("BackLevel").AddComponent<PlayButtons>();
    }

    static void BuildBoard()
    {
        var board = Obj("infoboard").AddComponent<infoboard>();
        board.levelinfo = Obj("levelinfo");
        // The four text rows are children of levelinfo, so moving levelinfo moves them too.
        board.txtPieces = Enumerable.Range(0, 4).Select(i => Text("txtPieces" + i, "", board.levelinfo.transform).gameObject).ToArray();
    }

    static void BuildLevel(int level)
    {
        Text("Score Text", "0");
        var manager = Obj("GameManager").AddComponent<GameManager>();
        // The board is not part of these scripts: it starts with the level's jellies.
        int.TryParse(KeepAlive.instance.levelXML.GetValue("levelData>0>level>" + (level - 1) + ">hate>0>_text"), out manager.totalNoOfJellies);
        var rules = Obj("GameType").AddComponent<GameType>();
        rules.timerJar = Obj("timerJar");
        // Each bar is a child of its jar, so it follows the jar wherever the jar is moved.
        rules.timerBar = Obj("timerBar", rules.timerJar.transform);
        rules.hateJar = Obj("hateJar");
        rules.hateBar = Obj("hateBar", rules.hateJar.transform);
        rules.scoreJar = Obj("scoreJar");
        rules.scoreTxt = Obj("scoreTxt");
        rules.timePLUS = Obj("timePLUS");
        // The bonus-time counter starts at 3.
        rules.timePLUS.AddComponent<PlayButtons>().timePLUStxt = Text("timePLUStxt", "3", rules.timePLUS.transform);
        rules.LEVELPANEL = Prefab("LEVELPANEL");
        Obj("BackButton").AddComponent<BackButton>();
    }

    static void BuildGameOver()
    {
        var screen = Obj("GameOverSCORE").AddComponent<GameOverSCORE>();
        // i = 0 gives x 30 and i = 3 gives x 0.
        screen.plaque = Enumerable.Range(0, 4).Select(i => Obj("plaque" + i, new Vector3(10 * (3 - i), 0, 0))).ToArray();
        screen.txtScore = Text("txtScore").gameObject;
        screen.txtMsg = Text("txtMsg").gameObject;
        screen.txtNoMoves = Text("txtNoMoves").gameObject;
        Obj("BackButton").AddComponent<BackButton>();
    }

    /// <summary>
    /// The initializer sets parent on the transform the constructor already made; a null parent
    /// leaves a root object.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null) => new GameObject(name) { transform = { parent = parent } };

    static GameObject Obj(string name, Vector3 position) => new GameObject(name) { transform = { position = position } };

    static TextMesh Text(string name, string text = "", Transform parent = null)
    {
        var mesh = Obj(name, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>A prefab is an asset, not part of the scene.</summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // Taken out of the scene, so it is never shown, updated, woken or found by name;
        // Instantiate makes the scene copies, named with "(Clone)".
        GameObject.all.Remove(prefab);
        return prefab;
    }

    static void Show()
    {
        Console.WriteLine("== " + Application.loadedLevelName);
        Show(null, "");
    }

    static void Show(Transform parent, string indent)
    {
        // Prints the tree depth first, in creation order, with each child under its parent and two
        // more spaces of indent.
        foreach (var g in GameObject.all.Where(g => g.transform.parent == parent))
        {
            var t = g.transform;
            Console.WriteLine(indent + g.name + " " + t.position
                + (t.localScale.x != 1 ? " x" + t.localScale.x : "")
                + (g.GetComponent<TextMesh>() is TextMesh mesh ? " \"" + mesh.text + "\"" : "")
                + (g.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite ? " " + sprite.name : ""));
            Show(t, indent + "  ");
        }
    }
}
