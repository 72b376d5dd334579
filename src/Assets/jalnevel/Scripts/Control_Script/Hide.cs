using UnityEngine;

public class Hide : MonoBehaviour {

  float distanceMin;
  GameObject target = null;
  public static GameObject[] Obj;

  void Awake () {
    distanceMin = 80;
    target = GameObject.Find("PLAYER");
    Obj = GameObject.FindGameObjectsWithTag("Building");
  }

	void Update () {
    
    float distance = 0;
    
    if(target != null){
      for (int i =0; i< Obj.Length; i++){
        distance = Vector3.Distance(target.transform.position, Obj[i].gameObject.transform.position);
        if(distance > distanceMin)
        {
          Obj[i].gameObject.SetActive(false);
        } else {
          Obj[i].gameObject.SetActive(true);
        }
      }
    } else {
      target = GameObject.Find("PLAYER");
      for (int i =0; i< Obj.Length; i++){
        Obj[i].gameObject.SetActive(false);
      }
    }
  }
  
}
