/*
 * After more than 100 fixed steps, recreates objname from Resources at reP with rotation reR and
 * destroys itself; CarHit fills in these fields on the dead player's copy.
 */
using UnityEngine;

public class Restart : MonoBehaviour {

  int t;
  public Vector3 reP;
  public Vector3 reR;
  public string objname;
	// Use this for initialization
  void Awake () {
    t = 0;
  }
  
  void FixedUpdate () {
    
    t++;
    if(t>100){
      GameObject g = (GameObject) Instantiate( Resources.Load( objname , typeof(GameObject)) );
      g.transform.position = new Vector3(reP.x, reP.y, reP.z);
      g.transform.eulerAngles = new Vector3(reR.x, reR.y, reR.z);
      g.name = objname;
      Destroy( gameObject );
    }
  }
}
