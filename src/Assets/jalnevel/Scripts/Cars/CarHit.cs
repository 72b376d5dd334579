/*
 * Kills the player on contact: when an object named PLAYER enters this trigger, it plays deathA
 * and puts a PLAYER1 resource copy at the player's pose. It gives that copy's Restart component
 * the respawn pose from the player's Char_TP, adds a WhiteBlood effect as a child, and destroys
 * the player. The hit flag then blocks more kills for about 50 fixed steps.
 */
using UnityEngine;

public class CarHit : MonoBehaviour {

  bool hit;
  int t;
  public Restart rest;
  public Char_TP charTP;
  public AudioClip deathA;

  void Awake () {
    hit = false;
    t = 0;
  }

  void FixedUpdate () {
    if(hit){
      if(t>50){
        hit = false;
        t = 0;
      } else {
        t++;
      }
    }
  }
  
  void OnTriggerEnter(  Collider other  ) {
    if(!hit){
      if(other.name =="PLAYER"){
        audio.PlayOneShot(deathA);
        
      
        GameObject g = (GameObject) Instantiate( Resources.Load( "" +other.name+"1" , typeof(GameObject)) );
        g.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z);
        g.transform.eulerAngles = new Vector3(other.transform.eulerAngles.x, other.transform.eulerAngles.y, other.transform.eulerAngles.z);
        // The copy is renamed to the player's name, so Restart's objname later loads the PLAYER
        // resource.
        g.name = other.name;
        
        charTP = other.GetComponent<Char_TP>();
        
        rest = g.GetComponent<Restart>();
        rest.reP = charTP.reP;
        rest.reR = charTP.reR;
        rest.objname = g.name;
        
        GameObject w = (GameObject) Instantiate( Resources.Load( "WhiteBlood" , typeof(GameObject)) );
        w.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z);
        w.transform.eulerAngles = new Vector3(other.transform.eulerAngles.x, other.transform.eulerAngles.y, other.transform.eulerAngles.z);
        w.transform.parent = g.transform;
        
        Destroy (other.gameObject);
        hit = true;
      }
    }
  }
  
}
