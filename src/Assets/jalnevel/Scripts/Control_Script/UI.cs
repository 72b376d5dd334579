using UnityEngine;

public class UI {

  public static string button;
  public static int butt;

  // phase 0, top of Update: a touch that begins on a button holds it, and ends a click (butt 1) on the same one.
  // phase 1, LateUpdate: a click that no script took is dropped.
  public static void ButtonPick (Camera cam, int phase) {
    if(phase == 1){
      // Only a click is dropped. A button still held (butt 0) stays for the next frame.
      if(butt == 1){
        button = null;
        butt = 0;
      }
      return;
    }
    foreach (Touch touch in Input.touches) {
      RaycastHit hit;
      string name = null;
      if(Physics.Raycast(cam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, -100)), out hit)){
        name = hit.collider.name;
      }
      // A new touch clears any click not yet taken.
      if(touch.phase == TouchPhase.Began){
        button = name;
        butt = 0;
      } else if(touch.phase == TouchPhase.Ended){
        // Ending on another button, or on none, cancels the hold, so no click is made.
        if(button != null && name == button){
          butt = 1;
        } else {
          button = null;
        }
      }
    }
  }
}
