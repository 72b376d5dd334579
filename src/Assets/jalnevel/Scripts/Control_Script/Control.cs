/*
 * Runs the in-game HUD: each frame it shows the score, places the camera for the chosen preset,
 * and reads joystick and toot input from touches raycast through GUICam. It calls UI.ButtonPick
 * with 0 in Update and 1 in LateUpdate and acts on UI.button and UI.butt. Its static fields are
 * shared state: CarDriver1 reads Pause, MainCam reads cam, and CharHit raises score. Pausing stops
 * game time, and quitting fades out and then loads Screen1.
 */
using UnityEngine;

public class Control : MonoBehaviour {

	public AudioClip Butt;
  public Camera GUICam;
  /// <summary>
  /// Set together with Time.timeScale = 0; Update still runs at time scale 0, so resume and quit
  /// stay usable while FixedUpdate stops.
  /// </summary>
  public static bool Pause = false;
  public static bool Jump;
  
  bool Quit;
  public ScreenFader screenFader;
  
//---PAUSE---
  public GameObject resume;
  public GameObject quit;
  
//---JOYSTICK---
  public GameObject joystick1;
  /// <summary>
  /// Joystick axes, clamped to ±0.75; LateUpdate zeroes them and recentres the knob on any frame
  /// when no touch hit the stick.
  /// </summary>
  public static float x1;
  public static float y1;
  public float x11;
  public float y11;
  bool in1;

//---SCORE---
  public TextMesh scoreT;
  public static int score;

//---CAMERA---
  public static bool toot;
  
  public GameObject camera;
  /// <summary>
  /// Camera preset from 0 to 3, cycled by jump_btn; preset 3 also makes MainCam follow target2.
  /// </summary>
  public static int cam;


  /// <summary>
  /// Static fields keep their values across scene loads, so they are reset here.
  /// </summary>
  void Start () {
    cam =0;
		Pause = false;
    Jump = false;
    Quit = false;
    toot = false;
  }
  

  void LateUpdate () {
    UI.ButtonPick(GUICam,1);
    if(!in1){
      joystick1.transform.localPosition = new Vector3(0,0, joystick1.transform.localPosition.z);
      x1 = 0;
      y1 = 0;
    }
  }

	void Update () {
    UI.ButtonPick(GUICam,0);
    scoreT.text = "SCORE: "+score;
    
//---CAMERA---
    if(cam == 0){
      camera.transform.localPosition  = new Vector3(0,9,-12);
      camera.transform.localEulerAngles = new Vector3(20,0,0);
    } else if(cam == 1){
      camera.transform.localPosition  = new Vector3(-12,9,0);
      camera.transform.localEulerAngles = new Vector3(20,90,0);
    } else if(cam == 2){
      camera.transform.localPosition  = new Vector3(12,9,0);
      camera.transform.localEulerAngles = new Vector3(20,-90,0);
    } else if(cam == 3){
      camera.transform.localPosition  = new Vector3(0,5,-2.5f);
      camera.transform.localEulerAngles = new Vector3(30,0,0);
    }
    
    
    if(!Pause){

//---JOYSTICK---
      in1 = false;
      Jump = false;
      foreach (Touch touch in Input.touches) {
        if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
          RaycastHit hit;
          Ray ray = GUICam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, -100));
          if(!Physics.Raycast(ray, out hit)) continue;
          if(hit.collider.name == "joystick_11"){
            // The stick value is the hit point shifted by (+5, +102): a hit at x = -5.9 gives x11
            // = -0.9 for the knob, but x1 = -0.75 after clamping.
            x1 = Mathf.Clamp( hit.point.x +5, -0.75f, 0.75f);
            y1 = Mathf.Clamp( hit.point.y+102, -0.75f, 0.75f);
            x11 = hit.point.x+5;
            y11 = hit.point.y+102;
            joystick1.transform.localPosition = new Vector3(x11, y11, joystick1.transform.localPosition.z);
            in1 = true;
          }
          if(hit.collider.name == "toot_btn" && Char_TP.timer ==0){
            toot = true;
          }
        }
      }
      if(Input.GetKey(KeyCode.T) && Char_TP.timer ==0){
        toot = true;
      }
      // Clearing UI.button and UI.butt uses up the press so it acts only once; cam wraps from 3
      // back to 0.
      if(UI.button == "jump_btn" && UI.butt == 1 ){
				audio.PlayOneShot(Butt);
        
        UI.button = null;
        UI.butt = 0;
        cam+=1;
        if(cam >3){
          cam = 0;
        }
      }
      if(UI.button == "pause_btn" && UI.butt == 1 ){
				audio.PlayOneShot(Butt);
        
        UI.button = null;
        UI.butt = 0;
        Pause = true;
        screenFader.fadeState = ScreenFader.FadeState.Pausa;
        resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, -5);
        quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, -5);
        resume.renderer.enabled = true;
        quit.renderer.enabled = true;
        Time.timeScale = 0;
      }
    } else {
      if(UI.button == "resume_btn" && UI.butt == 1 ){
				audio.PlayOneShot(Butt);
        
        UI.button = null;
        UI.butt = 0;
        Pause = false;
        Time.timeScale = 1;
        screenFader.fadeState = ScreenFader.FadeState.Out;
        resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, 3);
        quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, 3);
        resume.renderer.enabled = false;
        quit.renderer.enabled = false;
      }
      // Pause stays true, so later frames keep taking the paused branch until the fade reaches
      // InEnd and the scene loads.
      if(UI.button == "quit_btn" && UI.butt == 1 ){
				audio.PlayOneShot(Butt);
        
        UI.button = null;
        UI.butt = 0;
        Quit = true;
        Time.timeScale = 1;
        resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, -1);
        quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, -1);
        screenFader.fadeState = ScreenFader.FadeState.In;
      }
    }






    
    if(screenFader.fadeState  == ScreenFader.FadeState.InEnd && Quit){
      Quit = false;
      Application.LoadLevel("Screen1");
    }
  }
}
