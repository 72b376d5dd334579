// The start: does Unity's part. It registers the prefabs, builds each level's objects in code (no scenes; art and
// clips are blank placeholders named by their role), steps the frames and turns typed commands into touches and keys.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Example {

  public static void Main (string[] args) {
    // With no argument the title level Screen1 runs, and commands are read from standard input
    // until it ends.
    Run(args.Length > 0 ? args[0] : "Screen1", Console.In);
  }

  /// <summary>
  /// Engine.objects is static, so it is cleared first; otherwise objects left by an earlier call
  /// (the tests call this many times) would stay live.
  /// </summary>
  public static void Run (string level, TextReader commands) {
    Engine.objects.Clear();
    // Resources.Add takes a prefab and its children out of the live list, so PLAYER, with target1
    // and target2, is registered before the other templates are made.
    Resources.Add(Player());
    GameObject body = Make("PLAYER1");
    Box(body, 1);
    body.AddComponent<Restart>();
    Make("WhiteBlood").AddComponent<Del>();
    GameObject man = Make("man");
    Box(man, 1, true);
    man.AddComponent<Animation>();
    man.AddComponent<CharHit>().Die = "die";
    man.AddComponent<AI>();
    Make("Music_intro").AddComponent<AudioSource>();
    Make("barrel", tag: "Building");
    // Every object made so far (PLAYER1, WhiteBlood, man, Music_intro, barrel) becomes a prefab
    // and leaves the live list; ToList copies the list because Add removes from it during the
    // loop.
    foreach (GameObject prefab in Engine.objects.ToList()) Resources.Add(prefab);
    Application.build = Build;
    // Time.timeScale is static, and a paused earlier run can leave it at 0, which would stop
    // FixedUpdate and trigger checks in Engine.Frame.
    Time.timeScale = 1;
    Application.LoadLevel(level);
    // LoadLevel only records the name: the first frame ends by building the level, and the second
    // runs Start, then FixedUpdate and Update, on its scripts.
    Frames(2);
    string line;
    while ((line = commands.ReadLine()) != null) {
      string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      if (w.Length == 0) continue;
      // A bad command (unknown word, missing or unparsable number, or a name with no object, which
      // gives a null reference) prints an error, and reading goes on.
      try {
        Command(w);
      } catch (Exception) {
        Console.WriteLine("error: cannot " + line);
      }
      // The fader is found by Named, which also sees inactive objects, but the player is found by
      // GameObject.Find, which sees only live ones; a missing one prints as empty or "none".
      GameObject fader = Named("ScreenFader"), player = GameObject.Find("PLAYER");
      Console.WriteLine(Application.loadedLevelName + " score " + Control.score + " cam " + Control.cam + " pause " + Control.Pause
        + " fader " + fader?.GetComponent<ScreenFader>().fadeState + " player " + (player?.transform.position.ToString() ?? "none"));
    }
  }

  static void Command (string[] w) {
    if (w[0] == "tap") Touch(w[1], 0, 0, 1);
    else if (w[0] == "drag") Touch(w[1], float.Parse(w[2]), float.Parse(w[3]), int.Parse(w[4]));
    else if (w[0] == "wait") Frames(int.Parse(w[1]));
    else if (w[0] == "key") {
      int n = int.Parse(w[2]);
      Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
      Frames(n);
      Input.keys.Clear();
    } else if (w[0] == "look") {
      GameObject g = Named(w[1]);
      Console.WriteLine(g.name + " at " + g.transform.position + (g.activeInHierarchy ? " active" : " inactive"));
    } else throw new ArgumentException(w[0]);
  }

  static void Frames (int n) {
    for (int i = 0; i < n; i++) Engine.Frame();
  }

  // a touch at DX, DY from NAME's centre as the GUI camera sees it: begins, is held for FRAMES frames, then ends
  static void Touch (string name, float dx, float dy, int frames) {
    // Only x and y of the offset are used, since the camera's ray puts the screen's centre on the
    // camera: a button at (4, -100, 0) seen from the camera at (0, -100, -10) is touched at (4,
    // 0).
    Vector3 p = Named(name).transform.position - Named("GUICamera").transform.position;
    // FRAMES + 1 frames run: frame 0 begins the touch, frames 1 to FRAMES - 1 hold it, and the
    // last ends it, so tap's count of 1 gives Began then Ended.
    for (int i = 0; i <= frames; i++) {
      Input.touches = new[] { new Touch { position = new Vector2(p.x + dx, p.y + dy), phase = i == 0 ? TouchPhase.Began : i < frames ? TouchPhase.Stationary : TouchPhase.Ended } };
      Engine.Frame();
    }
    Input.touches = new Touch[0];
  }

  static GameObject Named (string name) => Engine.objects.FirstOrDefault(g => g.name == name);

  static GameObject Make (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = null) {
    GameObject g = new GameObject(name) { tag = tag };
    g.transform.parent = parent?.transform;
    g.transform.localPosition = new Vector3(x, y, z);
    return g;
  }

  static void Box (GameObject g, float size, bool trigger = false) {
    Collider c = g.AddComponent<Collider>();
    c.size = new Vector3(size, size, size);
    c.isTrigger = trigger;
  }

  static AudioClip Clip (string name) => new AudioClip { name = name };

  static T Sound<T> (GameObject g) where T : Component, new() {
    g.AddComponent<AudioSource>();
    return g.AddComponent<T>();
  }

  static GameObject Player () {
    GameObject g = Make("PLAYER");
    g.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
    Sound<Char_TP>(g).horn = Clip("horn");
    g.AddComponent<ObjectPhysics>().deathA = Clip("push");
    Make("target1", parent: g);
    Make("target2", 0, 1, 1, g);
    return g;
  }

  // the GUI camera, the fader with its loading text, the screen's script and its buttons
  static T Screen<T> (params string[] buttons) where T : MonoBehaviour, new() {
    Camera cam = Make("GUICamera", 0, -100, -10).AddComponent<Camera>();
    GameObject fade = Make("ScreenFader", 0, -100, -9);
    fade.AddComponent<Renderer>();
    ScreenFader fader = fade.AddComponent<ScreenFader>();
    fader.text = Make("loading", 0, 0, 1, fade);
    fader.text.AddComponent<Renderer>();
    // dynamic sets Butt, screenFader and GUICam by name on whichever screen type T is; a type
    // without one of them throws when the level is built.
    dynamic script = Sound<T>(Make(typeof(T).Name));
    script.Butt = Clip("button");
    script.screenFader = fader;
    script.GUICam = cam;
    // Button i sits at x 4i at the camera's height, so it is touched at screen point (4i, 0), and
    // its box of side 2 takes touches within 1 of that point.
    for (int i = 0; i < buttons.Length; i++) Box(Make(buttons[i], i * 4, -100, 0), 2);
    return script;
  }

  static void Build (string level) {
    if (level == "Screen1") Screen<Screen1>("play_bt");
    else if (level == "Screen2") Screen<Screen2>("mission_select1", "mission_select2");
    else if (level == "Screen3") {
      Make("Music_play");
      Screen<Screen3>("back_bt", "ok_bt");
    } else if (level == "Game" || level == "Game2") Game();
    else Console.WriteLine("error: no level " + level);
  }

  static void Game () {
    Control control = Screen<Control>("toot_btn", "jump_btn", "pause_btn");
    GameObject stick = Make("joystick_11", -5, -102, 0);
    Box(stick, 3);
    control.joystick1 = Make("joystick_1", 0, 0, -0.1f, stick);
    control.resume = Make("resume_btn", 0, -96, 3);
    control.quit = Make("quit_btn", 4, -96, 3);
    foreach (GameObject b in new[] { control.resume, control.quit }) {
      Box(b, 2);
      b.AddComponent<Renderer>().enabled = false;
    }
    control.scoreT = Make("score", 0, -94, 0).AddComponent<TextMesh>();
    Player();
    MainCam rig = Make("MainCam").AddComponent<MainCam>();
    rig.target1 = Named("target1");
    rig.target2 = Named("target2");
    control.camera = Make("Camera", 0, 9, -12, rig.gameObject);
    // the car pair on the waypoint loop 1point0..1point3, which crosses the player's way at z 10
    for (int i = 0; i < 4; i++) Box(Make("1point" + i, i % 3 == 0 ? -20 : 20, 0, i < 2 ? 10 : 30), 2, true);
    GameObject car1 = Make("car1", 0, 0, 10), car2 = Make("car2", 0, 0, 10);
    Box(car1, 1);
    Box(car2, 2, true);
    Sound<CarHit>(car2).deathA = Clip("crash");
    CarDriver1 driver = car1.AddComponent<CarDriver1>();
    driver.car1 = car1;
    driver.car2 = car2;
    driver.speedMove = 0.5f;
    driver.speedRotation = 0.2f;
    // The pedestrian prefab is the man template registered in Run, with its trigger box, CharHit
    // and AI.
    Make("Hide_Show", 0, 0, 6).AddComponent<Hide_Show>().prefab = (GameObject)Resources.Load("man", typeof(GameObject));
    Make("house", 0, 0, 50, null, "Building");
    Make("tower", 0, 0, 89, null, "Building");
    // Only this scene barrel has Respavn, with its start position in reP; the barrel prefab from
    // Run has none.
    Respavn prop = Make("barrel", -5, 0, 0, null, "Building").AddComponent<Respavn>();
    prop.objname = "barrel";
    prop.reP = prop.transform.position;
    GameObject crate = Make("crate", 0, 0, -3);
    Box(crate, 1);
    crate.AddComponent<Rigidbody>();
    GameObject bell = Make("bell", 0, 0, -6);
    Box(bell, 2, true);
    Sound<ObjHit>(bell).deathA = Clip("bell");
    Make("cloud", 30, 40, 60).AddComponent<Clouds>();
    Make("Hide").AddComponent<Hide>();
  }
}
