/*
 * Runs the example with scripted commands and checks the printed lines and the objects each run
 * leaves in Engine.objects. Run points Console at a StringWriter, so every engine print and status
 * line ends up in one string that Lines filters by prefix. Find, Fader, Frames and Touch then act
 * on the level left behind. Static state (Engine, Application, Time, Control, Screen2, Char_TP)
 * outlives each run, which is why tests run one at a time and some set a static field first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests {

  static string Run (string level, string commands) {
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    Example.Run(level, new StringReader(commands));
    return output.ToString();
  }

  /// <summary>
  /// Splits on newline alone and keeps the lines that begin with the given text.
  /// </summary>
  static string[] Lines (string output, string start) => output.Split('\n').Where(l => l.StartsWith(start)).ToArray();
  /// <summary>
  /// First throws when nothing matches; it also searches inactive objects.
  /// </summary>
  static GameObject Find (string name) => Engine.objects.First(g => g.name == name);
  static ScreenFader Fader () => Find("ScreenFader").GetComponent<ScreenFader>();

  static void Frames (int n) {
    for (int i = 0; i < n; i++) Engine.Frame();
  }

  /// <summary>
  /// One frame of one touch phase, so a test can begin a touch on one button and end it on another.
  /// </summary>
  static void Touch (string name, TouchPhase phase) {
    Vector3 p = Find(name).transform.position - Find("GUICamera").transform.position;
    Input.touches = new[] { new Touch { position = new Vector2(p.x, p.y), phase = phase } };
    Engine.Frame();
    Input.touches = new Touch[0];
  }

  // menus

  [Fact]
  public void TitleMakesTheMusicOnceAndPlayFadesIntoGame () {
    string o = Run("Screen1", "tap play_bt");
    ScreenFader fader = Fader();
    Assert.Single(Lines(o, "new Music_intro"));
    Assert.Contains("sound button", o);
    Assert.True(fader.fadeState == ScreenFader.FadeState.In && fader.textOn);
    // Thirty frames at fadeSpeed 0.05 are more than a fade from clear to opaque needs, so the
    // fader is expected to have reached InEnd.
    Frames(30);
    Assert.Equal(ScreenFader.FadeState.InEnd, fader.fadeState);
    Assert.Equal("Game", Application.loadedLevelName);
  }

  [Theory]
  [InlineData("mission_select1", 1, "Game")]
  [InlineData("mission_select2", 2, "Game2")]
  public void MissionSelectLoadsItsMission (string button, int mission, string level) {
    Run("Screen2", "tap " + button + "\nwait 30");
    Assert.Equal((mission, level), (Screen2.mission, Application.loadedLevelName));
  }

  [Fact]
  public void BriefingSwapsTheMusicAndGoesBackOrOnToMissionTwo () {
    string o = Run("Screen3", "tap back_bt\nwait 30");
    Assert.Contains("destroy Music_play\nnew Music_intro\n", o);
    Assert.Equal("Screen2", Application.loadedLevelName);
    // Screen2.mission is static and read by the briefing, so it is set before each run; mission 1
    // is expected to stay on Screen3 with the loading text shown.
    Screen2.mission = 1;
    Run("Screen3", "tap ok_bt\nwait 30");
    Assert.True(Fader().fadeState == ScreenFader.FadeState.InEnd && Fader().textOn);
    Assert.Equal("Screen3", Application.loadedLevelName);
    Screen2.mission = 2;
    Run("Screen3", "tap ok_bt\nwait 30");
    Assert.Equal("Game", Application.loadedLevelName);
  }

  [Fact]
  public void ATouchClicksOnlyTheButtonItBeganAndEndedOn () {
    Screen2.mission = 0;
    Run("Screen2", "");
    Touch("mission_select1", TouchPhase.Began);
    // The touch ends over mission_select2, so UI.ButtonPick finds a name other than the held
    // button and drops it: there is no click, and mission stays 0.
    Touch("mission_select2", TouchPhase.Ended);
    Frames(30);
    Assert.Equal(0, Screen2.mission);
  }

  // in game

  [Fact]
  public void TheHudShowsTheScore () {
    // Set before the run, since score is static and the level is expected to show it at once.
    Control.score = 7;
    Run("Game", "");
    Assert.Equal("SCORE: 7", Find("score").GetComponent<TextMesh>().text);
  }

  [Fact]
  public void JumpStepsTheCameraRoundFourPlacesOnceATap () {
    string o = Run("Game", string.Concat(Enumerable.Repeat("tap jump_btn\nwait 1\nlook Camera\n", 4)));
    // One button sound per tap. Below, Substring(10, 20) skips "Camera at " and keeps the
    // position, and TrimEnd drops the space or " a" that follows a shorter one.
    Assert.Equal(4, Lines(o, "sound button").Length);
    // cam 3 follows target2, one up and one ahead of the PLAYER
    Assert.Equal(new[] { "(-12.00, 9.00, 0.00)", "(12.00, 9.00, 0.00)", "(0.00, 6.00, -1.50)", "(0.00, 9.00, -12.00)" },
      Lines(o, "Camera at").Select(l => l.Substring(10, 20).TrimEnd(' ', 'a')));
    Assert.Equal(0, Control.cam);
  }

  [Fact]
  public void PauseStopsTheWorldAndResumeStartsIt () {
    // While paused, the stick is dragged and car1 is looked at twice: both lines must match, and
    // the player must still be at the origin.
    string o = Run("Game", "tap pause_btn\nlook car1\ndrag joystick_11 0 1 10\nlook car1");
    GameObject resume = Find("resume_btn");
    Assert.True(Control.Pause && Time.timeScale == 0 && Fader().fadeState == ScreenFader.FadeState.Pausa);
    Assert.True(resume.renderer.enabled && resume.transform.position.z == -5);
    Assert.Single(Lines(o, "car1 at").Distinct());
    Assert.EndsWith("player (0.00, 0.00, 0.00)\n", o);
    o = Run("Game", "tap pause_btn\ntap resume_btn\nlook car1\nwait 5\nlook car1");
    resume = Find("resume_btn");
    Assert.True(!Control.Pause && Time.timeScale == 1 && Fader().fadeState == ScreenFader.FadeState.Out);
    Assert.True(!resume.renderer.enabled && resume.transform.position.z == 3);
    Assert.Equal(2, Lines(o, "car1 at").Distinct().Count());
  }

  [Fact]
  public void QuitFadesIntoTheTitle () {
    string o = Run("Game", "tap pause_btn\ntap quit_btn\nwait 30");
    Assert.Contains("pause True fader In ", o);
    Assert.True(Time.timeScale == 1 && Application.loadedLevelName == "Screen1");
  }

  [Fact]
  public void TheJoystickTurnsAndDrivesThePlayerUntilLifted () {
    // x1 0.5 turns it 1.5 degrees a frame, y1 0.75 (clamped) moves it 0.15
    string o = Run("Game", "drag joystick_11 0.5 0.9 10\nlook joystick_1\nlook PLAYER");
    Assert.Equal(0.9f, Find("Control").GetComponent<Control>().y11, 3);
    // Ten steps of 0.15 whose headings run from 1.5 to 15 degrees, since Char_TP turns before it
    // moves: x is 0.15 times the sum of their sines, about 0.21, and z is about 1.48.
    Assert.Contains("PLAYER at (0.21, 0.00, 1.48)", o);
    Assert.Contains("joystick_1 at (-5.00, -102.00, -0.10)", o);
    Assert.True(Control.x1 == 0 && Control.y1 == 0);
    Assert.EndsWith("player (0.00, 0.00, -1.50)\n", Run("Game", "drag joystick_11 0 -1.2 10"));
    Assert.DoesNotContain("Exception", Run("Game", "drag joystick_11 0 -3 3"));
  }

  [Fact]
  public void TootWaitsForTheTimerBeforeTootingAgain () {
    Char_TP.timer = 0;
    // The first toot sets Char_TP.timer to 50. The T key pressed within the next frames is
    // expected to give no horn, and once wait 50 has run the timer down, pressing again does.
    string o = Run("Game", "tap toot_btn\nkey T 5\nwait 50\nkey T 1");
    Assert.Equal(2, Lines(o, "sound horn").Length);
  }

  [Fact]
  public void ThePlayerPushesOnlyALooseCrateLevelOrUp () {
    string o = Run("Game", "drag joystick_11 0 -1 15");
    Rigidbody crate = Find("crate").GetComponent<Rigidbody>();
    Assert.Contains("sound push", o);
    Assert.Equal(-0.3f, crate.velocity.z, 3);
    crate.velocity = Vector3.zero;
    CharacterController player = Find("PLAYER").GetComponent<CharacterController>();
    // A move that goes down as it goes back, and then any push on a kinematic crate, must leave
    // the crate's velocity at zero.
    player.Move(new Vector3(0, -0.5f, -0.1f));
    crate.isKinematic = true;
    player.Move(new Vector3(0, 0, -0.1f));
    Assert.Equal(Vector3.zero, crate.velocity);
  }

  // the world

  [Fact]
  public void CarsDriveTheLoopDownFromStartAndCar2Follows () {
    Run("Game", "wait 40");
    Transform car1 = Find("car1").transform, car2 = Find("car2").transform;
    // After 40 frames car1 is expected past the (-20, 10) corner toward (-20, 30), with car2 at
    // its exact position and turned at least 10 degrees less, from 271 up.
    Assert.True(car1.position.x < -19 && car1.position.z > 10);
    Assert.Equal(car1.position, car2.position);
    Assert.InRange(car2.eulerAngles.y, 271, car1.eulerAngles.y - 10);
    Run("Game", "wait 120");
    Assert.True(Find("car1").transform.position.x > 0 && Find("car1").transform.position.z > 28);
  }

  /// <summary>
  /// One long run is shared by the next two tests; Lazy makes it on first use and keeps a second
  /// test from running it again.
  /// </summary>
  static readonly Lazy<string> death = new Lazy<string>(() => Run("Game",
    "look house\nlook tower\ndrag joystick_11 0 1 65\nwait 170\nlook tower\nlook WhiteBlood\nwait 101\nlook tower\nlook WhiteBlood\ndrag joystick_11 0 -1 10"));

  [Fact]
  public void TheCarKillsThePlayerOnceAndHeComesBackAtHisStart () {
    string o = death.Value;
    // The crash is expected to replace PLAYER with the PLAYER1 body and a WhiteBlood mark, once
    // only; later the player is recreated and the mark destroyed, so looking at it fails.
    Assert.Contains("sound crash\nnew PLAYER1\nnew WhiteBlood\ndestroy PLAYER\n", o);
    Assert.Single(Lines(o, "sound crash"));
    Assert.Contains("WhiteBlood at (0.00, 0.00, 9.75) active", o);
    Assert.Contains("new PLAYER\ndestroy PLAYER\ndestroy WhiteBlood\n", o);
    Assert.Contains("error: cannot look WhiteBlood", o);
    Assert.EndsWith("player (0.00, 0.00, -1.50)\n", o);
  }

  [Fact]
  public void BuildingsBeyond80FromThePlayerOrHisBodyAreHidden () {
    Assert.Equal(new[] { "house at (0.00, 0.00, 50.00) active", "tower at (0.00, 0.00, 89.00) inactive",
      "tower at (0.00, 0.00, 89.00) active", "tower at (0.00, 0.00, 89.00) inactive" },
      Lines(death.Value, "house at").Concat(Lines(death.Value, "tower at")));
  }

  [Fact]
  public void APedestrianShowsNearDiesOnceForTenAndComesBack () {
    Control.score = 0;
    // The player drives back and forth past the pedestrian's spot at z 6; one die animation, a
    // score of 10 and a second man are expected.
    string o = Run("Game", "drag joystick_11 0 1 34\ndrag joystick_11 0 -1 10\ndrag joystick_11 0 1 10\ndrag joystick_11 0 -1 20\nwait 100\ndrag joystick_11 0 -1 190\nlook man");
    Assert.Equal(10, Control.score);
    Assert.Single(Lines(o, "animation die"));
    Assert.Equal(2, Lines(o, "new man").Length);
    Assert.Contains("destroy man", o);
    Assert.Contains("man at (0.00, 0.00, 6.00) inactive", o);
  }

  [Fact]
  public void APropIsReplacedAndHideCullsTheNewOne () {
    string o = Run("Game", "wait 100");
    Assert.Contains("new barrel\ndestroy barrel\n", o);
    Assert.Null(Find("barrel").GetComponent<Respavn>());
    Assert.Contains(Find("barrel"), Hide.Obj);
    // Hide.Obj must not keep the destroyed barrel, which compares equal to null.
    Assert.DoesNotContain(Hide.Obj, g => g == null);
  }

  [Fact]
  public void TheBellRingsOnEachEntry () {
    string o = Run("Game", "drag joystick_11 0 -1 65\ndrag joystick_11 0 1 20");
    Assert.Equal(2, Lines(o, "sound bell").Length);
  }

  [Fact]
  public void CloudsFaceTheCamera () {
    Run("Game", "wait 2");
    Transform cloud = Find("cloud").transform;
    Vector3 to = Find("Camera").transform.position - cloud.position;
    // Compared as two-decimal text, so float rounding in forward does not fail the test.
    Assert.Equal(((Vector3)System.Numerics.Vector3.Normalize(to)).ToString(), cloud.forward.ToString());
  }
}
