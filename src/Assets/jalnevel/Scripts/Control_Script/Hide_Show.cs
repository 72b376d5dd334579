/*
 * Spawns the prefab lazily: the first time PLAYER comes within 30 units, it loads a copy from
 * Resources by the prefab's name and gives the copy's AI a reference back to this component. After
 * that it only activates or deactivates that copy as the player enters or leaves range. Setting
 * respawn forgets the copy, so the next approach creates a new one.
 */
using UnityEngine;

public class Hide_Show : MonoBehaviour {

  public GameObject prefab;
  GameObject inst;
  bool loadInst;
    
  float distanceMin;
  GameObject target = null;
    
  bool activ;
  public bool respawn;
  
  public AI ai;
  
	void Start () {
    loadInst = false;
    activ = false;
    respawn = false;
    distanceMin = 30;
    target = GameObject.Find("PLAYER");
	}
	
	void Update () {
    float distance = 0;
    
    if(target != null){
      distance = Vector3.Distance(target.transform.position, transform.position);
      if(distance < distanceMin)
      {
        if(!activ){
          
          if(!loadInst){
            inst = (GameObject) Instantiate( Resources.Load(prefab.name , typeof(GameObject)) );
            inst.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            inst.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
            inst.name = prefab.name;
            
            ai = inst.GetComponent<AI>();
            ai.hide_show = GetComponent<Hide_Show>();
            
            loadInst = true;
          } else {
            inst.SetActive(true);
          }
          
          activ = true;
        }
      } else {
        if(activ){
          inst.SetActive(false);
          activ = false;
        }
      }
    } else {
      target = GameObject.Find("PLAYER");
    }
    
    // With activ cleared, a player who is still within range causes a new instance on the next
    // frame.
    if(respawn){
      activ = false;
      respawn = false;
      loadInst = false;
    }
	}
}
