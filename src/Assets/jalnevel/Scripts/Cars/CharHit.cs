/*
 * On first contact with PLAYER it plays the Die animation and adds 10 to Control.score. The die
 * flag stops it from scoring twice, and the object destroys itself after about 100 more fixed
 * steps.
 */
using UnityEngine;

public class CharHit : MonoBehaviour {

  Animation animation;
  public string Die;
  bool die;
  int t;

	void Start () {
		animation =  this.GetComponent<Animation>();
    die = false;
    t =0;
	}

  void OnTriggerEnter(  Collider other  ) {
    if(other.name =="PLAYER"){
      if(!die){
        animation.Play(Die);
        Control.score += 10;
        die = true;
      }
    }
  }

  void FixedUpdate () {
    if(die){
      if(t>100){
        Destroy (this.gameObject);
      }
      t++;
    }
  }
}
