/*
 * Fades a full-screen colour's alpha by fadeSpeed each Update. Out fades to clear, In fades to
 * opaque and then becomes InEnd, and Pausa rises to half and holds there. Start begins opaque and
 * fading out, and textOn shows the loading text.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour {

  public enum FadeState { In, InEnd, Out, Pausa }

  public FadeState fadeState;
  public bool textOn;
  public GameObject text;
  public float fadeSpeed = 0.05f;

  void Start () {
    renderer.material.color = new Color(0, 0, 0, 1);
    fadeState = FadeState.Out;
  }

  void Update () {
    Color c = renderer.material.color;
    if(fadeState == FadeState.In){
      c.a = Mathf.Clamp(c.a + fadeSpeed, 0, 1);
      if(c.a == 1){
        fadeState = FadeState.InEnd;
      }
    } else if(fadeState == FadeState.Out){
      c.a = Mathf.Clamp(c.a - fadeSpeed, 0, 1);
    } else if(fadeState == FadeState.Pausa){
      c.a = Mathf.Clamp(c.a + fadeSpeed, 0, 0.5f);
    }
    renderer.material.color = c;
    text.renderer.enabled = textOn;
  }
}
