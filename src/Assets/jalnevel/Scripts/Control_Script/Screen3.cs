/*
 * Confirmation screen: on start it destroys any Music_play object and makes sure a Music_intro
 * object exists, loading one from Resources if none is found. back_bt fades and returns to
 * Screen2, while ok_bt fades with text and loads Game only when Screen2.mission is 2. Each scene
 * load waits for the fader to reach InEnd.
 */
using UnityEngine;

public class Screen3 : MonoBehaviour {

	public AudioClip Butt;
  public ScreenFader screenFader;
  public Camera GUICam;
  
  bool back;
  bool ok;

	void Start () {
    GameObject gm;
    
    gm = GameObject.Find("Music_play");
    if(gm != null){
      Destroy(gm);
      gm = null;
    }
    
    gm = GameObject.Find("Music_intro");
    if(gm == null){
      gm = (GameObject) Instantiate(Resources.Load("Music_intro" , typeof(GameObject)) );
      gm.transform.position = Vector3.zero;
      gm.name = "Music_intro";  
    }
  }

  void LateUpdate () {
    UI.ButtonPick(GUICam,1);
  }

	void Update () {
    UI.ButtonPick(GUICam,0);
    // A press is used up by clearing UI.button and UI.butt, so it fires only once.
    if(UI.button == "back_bt" ){
      if(UI.butt == 1 ){
				audio.PlayOneShot(Butt);
        
        UI.button = null;
        UI.butt = 0;
        back = true;
        screenFader.fadeState = ScreenFader.FadeState.In;
      }
    }
    else if(UI.button == "ok_bt" && UI.butt == 1 ){
			audio.PlayOneShot(Butt);
      
      UI.button = null;
      UI.butt = 0;
      ok = true;
      screenFader.fadeState = ScreenFader.FadeState.In;
      screenFader.textOn = true;
    }
    if(screenFader.fadeState  == ScreenFader.FadeState.InEnd && back){
      Application.LoadLevel("Screen2");
    }
    else if(screenFader.fadeState  == ScreenFader.FadeState.InEnd && ok && Screen2.mission == 2){
      Application.LoadLevel("Game");
    }
  }
}
