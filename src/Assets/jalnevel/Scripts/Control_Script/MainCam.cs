/*
 * Each frame moves this rig onto target2 when Control.cam is 3, otherwise onto target1. It eases
 * its rotation 20% toward the target and keeps only the yaw.
 */
using UnityEngine;

public class MainCam : MonoBehaviour {
  
  public GameObject target1;
  public GameObject target2;

  void Update(){
    if(Control.cam == 3){
      transform.position = target2.transform.position;
      transform.rotation = Quaternion.Slerp(transform.rotation, target2.transform.rotation, 0.2f);
      transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
    } else {
      transform.position = target1.transform.position;
      transform.rotation = Quaternion.Slerp(transform.rotation, target1.transform.rotation, 0.2f);
      transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
    }
  }
}
