using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

//The host's part: builds the game's scene in code, as a Unity scene would hold it, and runs
//frames of 1/60 s from typed commands
public class Game
{
    //Each moon, in the order GameController wants them, with the planet it orbits
    static readonly (string moon, string planet)[] moonTable =
    {
        ("Caduceus", "Mercury"), ("Neith", "Venus"), ("Luna", "Earth"), ("Phobos", "Mars"), ("Deimos", "Mars"),
        ("Io", "Jupiter"), ("Europa", "Jupiter"), ("Ganymede", "Jupiter"), ("Callisto", "Jupiter"),
        ("Dione", "Saturn"), ("Rhea", "Saturn"), ("Titan", "Saturn"), ("Iapetus", "Saturn")
    };
    /// <summary>
    /// Index i sets a planet's distance from the sun to 2 + 1.5 * i and its orbit rate to 30 / (i +
    /// 1). Jupiter, i = 4, sits 8 units out with rate 6.
    /// </summary>
    static readonly string[] planets = { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn" };
    //Room slots one to four, and the loop the player walks through them
    static readonly Vector3[] slots = { new Vector3(0, 0, 0), new Vector3(0, 0, 10.1f), new Vector3(10.1f, 0, 10.1f), new Vector3(10.1f, 0, 0) };
    /// <summary>
    /// Slot numbers count from 1. Going 1, 4, 3, 2 means +x (d), then +z (w), then -x (a), then -z
    /// (s), and back to slot 1.
    /// </summary>
    static readonly int[] loop = { 1, 4, 3, 2 };

    /// <summary>
    /// Public so tests can turn world positions into pixels for clicks.
    /// </summary>
    public readonly Camera camera;
    /// <summary>
    /// Only the clickable moon bodies; Show prints a pixel position just for these.
    /// </summary>
    readonly List<GameObject> bodies = new List<GameObject>();
    readonly GameObject winText;
    /// <summary>
    /// Set on the first frame the win text is active, so the message prints only once.
    /// </summary>
    bool won;

    public Game()
    {
        // Must come first: every new GameObject registers itself in Host.objects, and a scene left
        // from an earlier game would stay in the frame loop.
        Host.Clear();
        // Replaces any earlier listener. A subscriber added with += must be attached after this
        // constructor.
        Host.played = clip => Console.WriteLine(clip.name);
        // Input is static, so keys or a button left from an earlier game would otherwise act on
        // the first frame.
        ReleaseInput();

        // The player starts at slot one, the origin.
        GameObject player = Make("Player", slots[0]);
        player.AddComponent<Rigidbody>();
        Sphere(player, 0.5f, false);
        // A child of the player at the player's own position, so it is carried along as the player
        // moves.
        GameObject cameraObject = Make("Main Camera", new Vector3(0, 0, 0), player.transform);
        camera = cameraObject.AddComponent<Camera>();
        // Show and click commands read pixels in this 800 by 600 frame, counted from the bottom
        // left.
        camera.pixelWidth = 800;
        camera.pixelHeight = 600;
        cameraObject.AddComponent<SmoothMouseLook>();
        player.AddComponent<PlayerMove>().mainCamera = camera;

        GameObject probe = Make("Probe", new Vector3(0, 1, 4));
        ProbeCameraController probeController = probe.AddComponent<ProbeCameraController>();
        probeController.mainCamera = camera;
        // The model is a child at the probe's own spot; the tests expect its yaw to be the
        // camera's plus this offset of 90.
        probeController.tran = Make("Probe Model", probe.transform.position, probe.transform).transform;
        probeController.offset = 90;

        GameObject controllerObject = Make("GameController", new Vector3(0, 0, 0));
        // Tagged so a lookup by the tag "GameController" finds this object.
        controllerObject.tag = "GameController";
        controllerObject.AddComponent<AudioSource>();
        GameController controller = controllerObject.AddComponent<GameController>();
        controller.goodSound = new AudioClip { name = "good" };
        controller.badSound = new AudioClip { name = "bad" };
        winText = Make("Win Text", new Vector3(0, 0, 0));
        // Hidden at the start; Run reports a win once this object becomes active.
        winText.SetActive(false);
        controller.wintext = winText.AddComponent<Text>();
        controller.wintext.text = "You win!";

        //The orrery: planets orbit the sun, and each moon orbits its planet as the planet's child
        Material lit = new Material { name = "lit" }, unlit = new Material { name = "unlit" };
        // The planets start on a line along +x from the sun, at (0, 10, 0).
        GameObject sun = Make("Sun", new Vector3(0, 10, 0));
        for (int i = 0; i < planets.Length; i++)
        {
            Orbit(Make(planets[i], sun.transform.position + new Vector3(2 + 1.5f * i, 0, 0)), sun, 30f / (i + 1));
        }
        for (int i = 0; i < moonTable.Length; i++)
        {
            // Found by name among all objects; it exists because every planet is made before the
            // first moon.
            GameObject planet = Host.objects.Find(o => o.name == moonTable[i].planet);
            // Counts earlier moons of the same planet. Europa, i = 6, has Io before it, so order
            // is 1, giving an offset of 0.6 and a rate of 45.
            int order = moonTable.Take(i).Count(m => m.planet == moonTable[i].planet);
            // Parented to its planet so the planet's orbit carries the moon along; Make still
            // takes the position in world space.
            GameObject moon = Make(moonTable[i].moon, planet.transform.position + new Vector3(0.4f + 0.2f * order, 0, 0), planet.transform);
            moon.AddComponent<MeshRenderer>().material = unlit;
            Orbit(moon, planet, 90f / (order + 1));

            //Its clickable body, in a row in front of the camera's start
            GameObject body = Make(moonTable[i].moon + " Body", new Vector3(i - 6, 2, 8));
            Sphere(body, 0.3f, false);
            body.AddComponent<MeshRenderer>().material = unlit;
            MoonInteraction interaction = body.AddComponent<MoonInteraction>();
            interaction.connectedMoon = moon;
            interaction.positiveMoonMaterial = lit;
            interaction.negativeMoonMaterial = unlit;
            // The controller receives the bodies in moonTable order.
            controller.moons.Add(body);
            bodies.Add(body);
        }

        //The rooms: A, G, C and B in slots one to four, turned as RoomMoving numbers them, D to F parked
        GameObject rooms = Make("Rooms", new Vector3(0, 0, 0));
        RoomMoving roomMoving = rooms.AddComponent<RoomMoving>();
        // All seven start parked at (20, 20, 20), away from every slot.
        GameObject[] models = "ABCDEFG".Select(letter => Make("Room " + letter, new Vector3(20, 20, 20))).ToArray();
        roomMoving.roomAModel = models[0]; roomMoving.roomBModel = models[1]; roomMoving.roomCModel = models[2];
        roomMoving.roomDModel = models[3]; roomMoving.roomEModel = models[4]; roomMoving.roomFModel = models[5];
        roomMoving.roomGModel = models[6];
        for (int k = 0; k < 4; k++)
        {
            // "AGCB"[k] - 'A' picks the model. For k = 1 that is index 6, G, placed in slot two
            // turned 90 degrees. C goes to slot three at 180 degrees and B to slot four at 270.
            models["AGCB"[k] - 'A'].transform.SetPositionAndRotation(slots[k], Quaternion.Euler(new Vector3(0, 90 * k, 0)));
        }
        //Each slot has a forward trigger 3 units toward the next slot of the loop, and a backward one toward the one before
        for (int i = 0; i < 4; i++)
        {
            foreach (bool isForward in new[] { true, false })
            {
                // i + 3 is i - 1 taken mod 4. For i = 0 the slot is 1, its forward trigger points
                // toward slot 4 and its backward one toward slot 2.
                int k = loop[i], toward = loop[(i + (isForward ? 1 : 3)) % 4];
                // Slot numbers start at 1, the array at 0.
                Vector3 centre = slots[k - 1];
                // Neighbouring slots are 10.1 apart, so 3 / 10.1 of the way is 3 units from the
                // centre. The parent Rooms sits at the origin, so local and world positions match.
                GameObject trigger = Make($"Slot {k} {(isForward ? "forward" : "backward")}", centre + (slots[toward - 1] - centre) * (3 / 10.1f), rooms.transform);
                // Radius 1: the player's sphere of radius 0.5 enters it when their centres come
                // within 1.5 units.
                Sphere(trigger, 1, true);
                ColliderReport report = trigger.AddComponent<ColliderReport>();
                report.roomNumber = k;
                report.isForward = isForward;
            }
        }
    }

    /// <summary>
    /// The parent is set before the position, so the position given is a world position even for a
    /// child.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = position;
        return o;
    }

    static void Sphere(GameObject o, float radius, bool isTrigger)
    {
        SphereCollider sphere = o.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = isTrigger;
    }

    static void Orbit(GameObject o, GameObject around, float orbitRate)
    {
        PlanetOrbit orbit = o.AddComponent<PlanetOrbit>();
        orbit.parentTransform = around.transform;
        orbit.orbitRate = orbitRate;
    }

    /// <summary>
    /// Runs after every command, so held keys, the button and mouse movement last only for that
    /// command's frames. The mouse position is left as it was.
    /// </summary>
    static void ReleaseInput()
    {
        Input.keys.Clear();
        Input.mouseButton = false;
        Input.mouseX = Input.mouseY = 0;
    }

    //One command: w/a/s/d keys [frames], mouse DX DY [frames], click X Y, esc, wait N or show
    public void Run(string line)
    {
        // An empty line leaves p empty; p[0] then throws IndexOutOfRangeException and the line is
        // reported as unreadable.
        string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture, so "1.5" parses the same in any locale.
        float Number(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
        // The frame count is optional and defaults to 1.
        int Frames(int i) => p.Length > i ? int.Parse(p[i]) : 1;
        // esc and click run for a single frame.
        int frames = 1;
        try
        {
            switch (p[0])
            {
                case "show":
                    // Returns before the frame loop, so show steps no frames.
                    Show();
                    return;
                case "esc":
                    Input.keys.Add("escape");
                    break;
                case "wait":
                    // A bare "wait" has no p[1] and is reported as unreadable.
                    frames = int.Parse(p[1]);
                    break;
                case "click":
                    // The position and the button hold only for this one frame.
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    Input.mouseButton = true;
                    break;
                case "mouse":
                    Input.mouseX = Number(1);
                    Input.mouseY = Number(2);
                    frames = Frames(3);
                    break;
                default:
                    // Trim strips w, a, s and d from both ends, so only a word made entirely of
                    // those letters becomes empty. "wd 5" holds w and d for five frames, while
                    // "wx" fails.
                    if (p[0].Trim('w', 'a', 's', 'd') != "")
                    {
                        throw new FormatException();
                    }
                    // Each letter becomes a key name; a repeated letter such as "ww" adds it once.
                    Input.keys.UnionWith(p[0].Select(key => key.ToString()));
                    frames = Frames(1);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
            Console.WriteLine($"can't read \"{line}\"");
            frames = 0;
        }
        // Stops early once a frame sets quit, so "quit" prints once and later frames are skipped.
        for (int i = 0; i < frames && !Host.quit; i++)
        {
            Host.Step(1 / 60f);
            if (winText.activeSelf && !won)
            {
                won = true;
                Console.WriteLine(winText.GetComponent<Text>().text);
            }
            if (Host.quit)
            {
                Console.WriteLine("quit");
            }
        }
        ReleaseInput();
    }

    //Each object's name, position, rotation, material and state, and where each clickable body shows
    public void Show()
    {
        // Objects are listed in creation order, including any a caller added after construction.
        foreach (GameObject o in Host.objects)
        {
            MeshRenderer renderer = o.GetComponent<MeshRenderer>();
            Vector3 pixel = camera.WorldToScreenPoint(o.transform.position);
            // z is the depth, so z > 0 keeps only points in front of the camera; the x and y
            // bounds are inclusive.
            bool inView = bodies.Contains(o) && pixel.z > 0 && pixel.x >= 0 && pixel.x <= camera.pixelWidth && pixel.y >= 0 && pixel.y <= camera.pixelHeight;
            Console.WriteLine($"{o.name}: at {o.transform.position} turned {o.transform.rotation.eulerAngles}" +
                (renderer ? " " + renderer.material.name : "") + (o.activeSelf ? " active" : " inactive") +
                (inView ? FormattableString.Invariant($" pixel {pixel.x:F0} {pixel.y:F0}") : ""));
        }
    }

    public static void Main()
    {
        Game game = new Game();
        game.Show();
        // quit is checked before each read, so after esc the remaining input lines are never read.
        // The loop also ends when ReadLine returns null at the end of input.
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
        {
            game.Run(line);
        }
    }
}
