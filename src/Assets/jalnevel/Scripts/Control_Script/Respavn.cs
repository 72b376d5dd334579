/*
 * After more than 100 fixed steps, recreates objname from Resources at position reP and rotation
 * reR. It replaces this object in Hide.Obj with the copy, so distance culling keeps tracking it,
 * and then destroys itself.
 */
using UnityEngine;

public class Respavn : MonoBehaviour {

  int t;
  public Vector3 reP;
  public Vector3 reR;
  public string objname;

  void Start () {
    t = 0;
  }
  
  void FixedUpdate () {
    
    t++;
    if(t>100){
      GameObject g = (GameObject) Instantiate( Resources.Load( objname , typeof(GameObject)) );
      g.transform.position = new Vector3(reP.x, reP.y, reP.z);
      g.transform.eulerAngles = new Vector3(reR.x, reR.y, reR.z);
      g.name = objname;

      for (int i =0;i<Hide.Obj.Length; i++){
        if(  gameObject == Hide.Obj[i] ){
          Hide.Obj[i] = g;
        }
      }
      
      Destroy( gameObject );
    }
  }
}
