// Host in place of Unity and its scene files: builds the scenes, runs the frames, reads commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Name of the loaded scene; Command appends Screen's status only while it is "GameScenes".
    /// </summary>
    public static string scene;
    /// <summary>
    /// Set only by Load for "GameScenes"; after another scene loads they still refer to objects
    /// Engine no longer runs.
    /// </summary>
    public static GameObject player, overlay, sign, turnBackExit;
    public static GameObject[] stage;

    public static void Main()
    {
        Load("TitleScenes");
        Console.WriteLine(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
        }
    }

    // click, right N, left N or wait N: holds that input for N frames (1 when left out).
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ');
        // A missing or non-numeric count gives one frame; a count of 0 or less runs no frame, and
        // the status is read as it stands.
        int frames = words.Length > 1 && int.TryParse(words[1], out int count) ? count : 1;
        Input.horizontal = words[0] == "right" ? 1f : words[0] == "left" ? -1f : 0f;
        Input.mouseButton0 = words[0] == "click";
        for (int i = 0; i < frames; i++)
        {
            Frame();
            // Cleared after the first frame so GetMouseButtonDown sees a single press, while the
            // direction stays held for every frame.
            Input.mouseButton0 = false;
        }
        Input.horizontal = 0f;
        return scene == "GameScenes" ? scene + Screen() : scene;
    }

    public static void Frame()
    {
        Engine.Frame(Physics);
        // A load requested during the frame happens only here, after Update and the coroutines, so
        // the old scene finishes its frame first.
        if (SceneManager.loading != null)
        {
            Load(SceneManager.loading);
        }
    }

    public static void Load(string name)
    {
        // Cleared first so the request is not repeated; Engine.Clear drops every object, coroutine
        // and started mark, so the new scene's scripts get Start again.
        SceneManager.loading = null;
        Engine.Clear();
        scene = name;
        if (name != "GameScenes")
        {
            new GameObject(typeof(LoadSeane));
            return;
        }
        // Creation order is the order in which Engine sends its messages, so the player's scripts
        // run first each frame.
        player = Make(-10f, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(Collider2D), typeof(PlayerContoller));
        Set(player.GetComponent<PlayerContoller>(), "walkSpade", 5f);
        overlay = Make(0f, typeof(SpriteRenderer), typeof(AntenController));
        overlay.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        stage = new GameObject[6];
        stage[0] = Make(0f, typeof(SpriteRenderer), typeof(RozueruController));
        Set(stage[0].GetComponent<RozueruController>(), "span", 360f);
        stage[1] = Make(20f, typeof(Collider2D), typeof(TeleportControler));
        for (int i = 2; i < 6; i++)
        {
            stage[i] = Make(0f, typeof(SpriteRenderer));
            stage[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
        }
        turnBackExit = Make(-20f, typeof(Collider2D), typeof(IhenControler));
        sign = Make(0f, typeof(SpriteRenderer));
        // A collider with no script: the player can still get OnTriggerEnter2D with it, but
        // nothing answers on its side.
        Make(35f, typeof(Collider2D));

        IhenControler ihen = turnBackExit.GetComponent<IhenControler>();
        ihen.stage = stage;
        ihen.targetTransparency = overlay.GetComponent<AntenController>();
        Set(ihen, "exitNumber", sign);
        // Nine sprites named "0" to "8"; Screen prints the sign's sprite name, so the status shows
        // which of them the sign holds.
        Set(ihen, "exitNum", Enumerable.Range(0, 9).Select(i => new Sprite { name = i.ToString() }).ToArray());
        TeleportControler teleport = stage[1].GetComponent<TeleportControler>();
        teleport.targetTransparency = ihen.targetTransparency;
        Set(teleport, "tereportfalse", turnBackExit);
    }

    static GameObject Make(float x, params Type[] types)
    {
        GameObject gameObject = new GameObject(types);
        gameObject.transform.position = new Vector3(x, 0f, 0f);
        return gameObject;
    }

    // Sets a field, private [SerializeField] ones too, as Unity's scene loader does.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

    // Moves the player and sends OnTriggerEnter2D to both sides of an active trigger within reach.
    static void Physics()
    {
        if (scene != "GameScenes")
        {
            return;
        }
        // Only x moves: with deltaTime 0.02, a velocity.x of 5 gives 0.1 per frame, applied
        // between FixedUpdate and Update.
        player.transform.position.x += player.GetComponent<Rigidbody2D>().velocity.x * Time.deltaTime;
        foreach (GameObject trigger in Engine.scene.Where(o => o != player && o.activeSelf && o.GetComponent<Collider2D>() != null))
        {
            // Reach is checked on x alone, and the messages repeat on every frame the player stays
            // within it, about nine frames of a pass at 0.1 per frame.
            if (Mathf.Abs(trigger.transform.position.x - player.transform.position.x) < 0.5f)
            {
                Engine.Send(player, "OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
                Engine.Send(trigger, "OnTriggerEnter2D", player.GetComponent<Collider2D>());
            }
        }
    }

    static string Screen()
    {
        SpriteRenderer figure = stage[0].GetComponent<SpriteRenderer>();
        // stage[1] has no SpriteRenderer, so ?. gives null and it never counts; index 0 is skipped
        // by > 0, since its oddity is sortingOrder, which is named first when both show.
        int flipped = Array.FindIndex(stage, o => o.GetComponent<SpriteRenderer>()?.flipY == true);
        string oddity = figure.sortingOrder > 0 ? "stage[0] in front" : flipped > 0 ? $"stage[{flipped}] upside down" : "none";
        Color color = figure.color;
        return $" x {player.transform.position.x:0.0} facing {(player.GetComponent<SpriteRenderer>().flipX ? "left" : "right")}"
            + $" run {player.GetComponent<Animator>().GetBool("Run")} sign {sign.GetComponent<SpriteRenderer>().sprite?.name} oddity {oddity}"
            + $" overlay {overlay.GetComponent<SpriteRenderer>().color.a:0.00} forward exit {(stage[1].activeSelf ? "there" : "gone")}"
            + $" figure {color.r:0.00} {color.g:0.00} {color.b:0.00}";
    }
}
