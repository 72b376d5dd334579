/*
 * Title screen: it creates a Music_intro object from Resources only if none with that name exists.
 * A play_bt press plays the click, fades in with text, and sets play, so Game loads once the fader
 * reports InEnd.
 */
using UnityEngine;

public class Screen1 : MonoBehaviour {

	public AudioClip Butt;
  public ScreenFader screenFader;
  public Camera GUICam;
  bool play;
	void Start () {
    GameObject m = null;
    m = GameObject.Find("Music_intro");
    if(m == null){
      m = (GameObject) Instantiate(Resources.Load("Music_intro" , typeof(GameObject)) );
      m.transform.position = Vector3.zero;
      m.name = "Music_intro";  
    }
  }

  void LateUpdate () {
    UI.ButtonPick(GUICam,1);
  }

	void Update () {
    UI.ButtonPick(GUICam,0);
    if(UI.button == "play_bt" && UI.butt == 1 ){
			audio.PlayOneShot(Butt);
      
      UI.button = null;
      UI.butt = 0;
      play = true;
      screenFader.fadeState = ScreenFader.FadeState.In;
      screenFader.textOn = true;
    }
    if(screenFader.fadeState  == ScreenFader.FadeState.InEnd && play){
      Application.LoadLevel("Game");
    }
  }
}
