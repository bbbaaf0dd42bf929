// The one program of this project, playing the Unity player's part: it builds scene 0, runs frames, and turns
// typed commands into the player's taps and button presses, printing after each a line read off the scene.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame at 60 frames a second; Wait turns seconds into a count of such frames, so wait 1
    /// runs 60 frames.
    /// </summary>
    public const float Frame = 1 / 60f;

    // The tree of the scene built last: its fields hold the scene's parts.
    public static MedzioValdytojas Game;

    /// <summary>
    /// Prints the status once before any input and again after every line, known or not, because
    /// the print sits in the loop's step; the loop ends when ReadLine gives null at the end of
    /// input.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(Status()))
        {
            // Empty entries are dropped, so extra spaces do no harm; a blank line gives no words,
            // FirstOrDefault gives null and the default message is printed.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "tap":
                    if (!Tap()) Console.WriteLine("the touch hits no tile");
                    break;
                // Takes wait only with exactly one number, parsed in the invariant culture so a
                // dot is the decimal mark; wait with no number or with two falls to the default.
                case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                    Wait(seconds);
                    break;
                case "restart": Press(Game.PomirtinesCanvas, Game.StartOver); break;
                case "update": Press(Game.MessageBoard, Game.MessageButtonAction); break;
                case "close": Press(Game.IsejimoMyg, Game.MessageCanvasExit); break;
                default:
                    Console.WriteLine($"unknown command '{line}': tap, wait SECONDS, restart, update or close");
                    break;
            }
        }
    }

    /// <summary>
    /// Registering first lets LoadScene(0), which clears the engine, build the scene anew on every
    /// call; the frame that follows runs Start and then Update once on each active behaviour.
    /// </summary>
    public static void Start()
    {
        Application.productName = "Tree Tap! - Climb the Tiles";
        SceneManager.Register(0, BuildScene);
        SceneManager.LoadScene(0);
        Engine.RunFrame(Frame);
    }

    // The tiles in view, lowest first.
    public static MedinesPlytosControl[] Tiles() => Engine.Objects.Where(o => o.activeInHierarchy)
        .Select(o => o.GetComponent<MedinesPlytosControl>()).Where(t => t != null).OrderBy(t => t.transform.position.y).ToArray();

    // Touches the lowest tile that takes a touch, as its Button calls disablebutton, then runs a frame.
    public static bool Tap()
    {
        // The lowest tile whose Image takes raycasts and whose Button is interactable; the
        // CanvasGroup test is the same for every tile, so while PagrUIm blocks no raycasts no tile
        // is touched, yet a frame still runs.
        var tile = Tiles().FirstOrDefault(t => t.GetComponent<Image>().raycastTarget
            && t.GetComponent<Button>().interactable && Game.PagrUIm.GetComponent<CanvasGroup>().blocksRaycasts);
        tile?.disablebutton();
        Engine.RunFrame(Frame);
        return tile != null;
    }

    public static void Wait(float seconds)
    {
        // The count is seconds over Frame, rounded: wait 0.9 runs 54 frames, wait 0.005 rounds to
        // 0 and runs none, and a negative time runs none.
        for (var i = 0; i < Math.Round(seconds / Frame); i++) Engine.RunFrame(Frame);
    }

    static void Press(GameObject button, Action onClick)
    {
        if (button.activeInHierarchy) onClick();
        else Console.WriteLine($"{button.name} is not up");
        Engine.RunFrame(Frame);
    }

    static string Status() =>
        $"score {Game.MedzioTaskai.text} | height {Game.transform.position.y:0.00}"
        + (Game.PomirtinesCanvas.activeInHierarchy ? $" | game over: score {Game.Mirtiesscoretextas.text}, best {Game.mirtiesgeriausiastaskai.text}" : "")
        + $" | message board {(Game.MessageBoard.activeInHierarchy ? "up" : "hidden")}, exit button {(Game.IsejimoMyg.activeInHierarchy ? "up" : "hidden")}";

    static void BuildScene()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Game = camera.AddComponent<MedzioValdytojas>();

        Game.EinamasisCanvasas = new GameObject("EinamasisCanvasas");
        Game.PagrUIm = Child("PagrUIm", Game.EinamasisCanvasas);
        // Position multiplies a child's local offsets by this scale, so a tile 127.1 higher in
        // local y is 2.45 higher in world y.
        Game.PagrUIm.transform.localScale = new Vector3(2.45f / 127.1f, 2.45f / 127.1f, 1);
        Game.PagrUIm.AddComponent<CanvasGroup>();
        Game.MedzioTaskai = Child("MedzioTaskai", Game.EinamasisCanvasas).AddComponent<Text>();
        Game.StartinisAntMedzioUzrasas = Child("StartinisAntMedzioUzrasas", Game.EinamasisCanvasas);
        Game.KurStatytMediPerX = new[] { -150f, -50f, 50f, 150f };
        Tile("StartinisGabalas", Game.PagrUIm, 1).anchoredPosition = new Vector2(Game.KurStatytMediPerX[0], -192.96f);
        var prefabs = new GameObject("Prefabs");
        // An inactive parent keeps the prefab tile out of Tiles and keeps RunFrame from calling
        // its Start and Update; copies made by Instantiate lose this parent.
        prefabs.SetActive(false);
        Game.MedzioGabalas = Tile("MedzioGabalas", prefabs, 0).gameObject;

        Game.PomirtinesCanvas = new GameObject("PomirtinesCanvas");
        Game.Mirtiesscoretextas = Child("Mirtiesscoretextas", Game.PomirtinesCanvas).AddComponent<Text>();
        Game.mirtiesgeriausiastaskai = Child("mirtiesgeriausiastaskai", Game.PomirtinesCanvas).AddComponent<Text>();
        Game.MedzioMuzikosGrojiklis = new GameObject("MedzioMuzikosGrojiklis");
        Game.MedzioMuzikosGrojiklis.AddComponent<AudioSource>();
        Game.MedzioMirtiesgarsas = new AudioClip { name = "MedzioMirtiesgarsas" };
        Game.MessageBoard = new GameObject("MessageBoard");
        Game.IsejimoMyg = Child("IsejimoMyg", Game.MessageBoard);
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // The RectTransform replaces the Transform that the GameObject constructor added, so
        // parent and anchoredPosition are both set on the one transform.
        child.AddComponent<RectTransform>().SetParent(parent.transform, false);
        return child;
    }

    static RectTransform Tile(string name, GameObject parent, int idForTheForStart)
    {
        var tile = Child(name, parent);
        tile.AddComponent<Image>();
        tile.AddComponent<Button>();
        tile.AddComponent<Animator>();
        var control = tile.AddComponent<MedinesPlytosControl>();
        control.IdForTheForStart = idForTheForStart;
        control.taskaskurmire = Child("taskaskurmire", tile);
        return tile.GetComponent<RectTransform>();
    }
}
