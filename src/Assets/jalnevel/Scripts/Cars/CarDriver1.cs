/*
 * Drives car1 along scene waypoints named 1point0, 1point1 and so on, in descending index order
 * from start, and wraps back to the last waypoint after index 0; car2 follows car1's position and
 * eases its rotation toward car1's.
 */
using UnityEngine;


public class CarDriver1 : MonoBehaviour {
  public GameObject car1;
  public GameObject car2;
  public float speedMove;
  public float speedRotation;
  public int start;
  public Vector3[] path;
  
  int i= 0;

  /// <summary>
  /// Here i is reused as a counter: FindScale counts consecutive waypoints (1point0 to 1point4
  /// gives 5), the array gets that size, FindPath fills it, and then i becomes the current target
  /// index.
  /// </summary>
  void Start(){
    i =0;
    FindScale();
    path = new Vector3[i];
    i =0;
    FindPath();
    i =start;
  }

  void FindScale(){
    GameObject temp = GameObject.Find("1point"+i);
    if(temp!= null){
      i++;
      FindScale();
    } else
    return;
  }

  void FindPath(){
    GameObject temp = GameObject.Find("1point"+i);
    if(temp!= null){
      path[i] =temp.transform.position;
      i++;
      FindPath();
    } else
    return;
  }


  void FixedUpdate () {
      if (!Control.Pause) {
          if (i < 0) {
              i = path.Length-1;
          } else {
              car1.transform.LookAt(path[i]);
          }
          
          car1.transform.position += car1.transform.forward * (speedMove);
          car2.transform.localPosition = new Vector3(car1.transform.localPosition.x, car1.transform.localPosition.y, car1.transform.localPosition.z);
          car2.transform.rotation = Quaternion.Slerp (car2.transform.rotation, car1.transform.rotation, speedRotation);
      }
  }
  
  void OnTriggerEnter(Collider other){
    if(other.name =="1point"+i){
      // Reaching the current waypoint moves the target to the previous index, and FixedUpdate
      // turns -1 back into the last index.
      i--;
    }
  }

}
