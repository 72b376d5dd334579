/*
 * Pushes a non-kinematic rigidbody that the character controller runs into: it sets the body's
 * velocity to the horizontal move direction times pushPower and plays deathA.
 */
using UnityEngine;

public class ObjectPhysics : MonoBehaviour {

	public AudioClip deathA;
  public float pushPower = 2.0F;

  void OnControllerColliderHit (ControllerColliderHit hit) {
    Rigidbody body = hit.collider.attachedRigidbody;

    if (body == null || body.isKinematic){
      return;
    }
    
    // Downward moves steeper than -0.3, such as landing on the body, push nothing.
    if (hit.moveDirection.y < -0.3){
      return;
    }
    
    Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
      
    body.velocity = pushDir * pushPower;
    
    audio.PlayOneShot(deathA);
  }
}
