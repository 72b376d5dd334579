/*
 * Culls buildings by distance: each frame, a Building-tagged object is active only while it is
 * within 80 units of PLAYER, and all are hidden while PLAYER is missing. Respavn swaps respawned
 * copies into the shared Obj array.
 */
using UnityEngine;

public class Hide : MonoBehaviour {

  float distanceMin;
  GameObject target = null;
  public static GameObject[] Obj;

  void Awake () {
    distanceMin = 80;
    target = GameObject.Find("PLAYER");
    // Gathered once here, because later tag lookups would miss buildings that this script has
    // deactivated.
    Obj = GameObject.FindGameObjectsWithTag("Building");
  }

	void Update () {
    
    float distance = 0;
    
    if(target != null){
      for (int i =0; i< Obj.Length; i++){
        distance = Vector3.Distance(target.transform.position, Obj[i].transform.position);
        if(distance > distanceMin)
        {
          Obj[i].SetActive(false);
        } else {
          Obj[i].SetActive(true);
        }
      }
    } else {
      target = GameObject.Find("PLAYER");
      for (int i =0; i< Obj.Length; i++){
        Obj[i].SetActive(false);
      }
    }
  }
  
}
