/*
 * Mission select screen: mission_select1 or mission_select2 plays the click, records mission 1 or
 * 2, and starts a fade with text. Once the fader reports InEnd it loads Game or Game2. Screen3
 * also reads the static mission field.
 */
using UnityEngine;

public class Screen2 : MonoBehaviour {

	public AudioClip Butt;
  public ScreenFader screenFader;
  public Camera GUICam;
  public static int mission = 0;

	void Start () {}

  void LateUpdate () {
    UI.ButtonPick(GUICam,1);
  }

	void Update () {
    UI.ButtonPick(GUICam,0);
    if(UI.button == "mission_select1" ){
      if(UI.butt == 1 ){
				audio.PlayOneShot(Butt);
        
        UI.button = null;
        UI.butt = 0;
        mission = 1;
        screenFader.fadeState = ScreenFader.FadeState.In;
        screenFader.textOn = true;
      }
    }
    else if(UI.button == "mission_select2" && UI.butt == 1 ){
			audio.PlayOneShot(Butt);
      
      UI.button = null;
      UI.butt = 0;
      mission = 2;
      screenFader.fadeState = ScreenFader.FadeState.In;
      screenFader.textOn = true;
    }
    // The mission != 0 check makes the load wait until a mission is picked.
    if(screenFader.fadeState  == ScreenFader.FadeState.InEnd && mission != 0){
      if(mission == 1){
        Application.LoadLevel("Game");
      } else if(mission == 2){
        Application.LoadLevel("Game2");
      }
    }
  }
}
