/*
 * Moves the player each physics step from Control's static stick values, turning x1 times turn
 * degrees and stepping y1 times speed forward. When Control.toot is set, it plays the horn once,
 * clears the flag and starts the shared 50-step timer.
 */
using UnityEngine;

public class Char_TP : MonoBehaviour {

  public static int timer;
  public Vector3 reP;
  public Vector3 reR;
  public AudioClip horn;
  public float speed = 0.2f;
  public float turn = 3;
  CharacterController controller;

  void Start () {
    controller = GetComponent<CharacterController>();
    reP = transform.position;
    reR = transform.eulerAngles;
  }

  void Update () {
    if(Control.toot){
      audio.PlayOneShot(horn);
      Control.toot = false;
      timer = 50;
    }
  }

  void FixedUpdate () {
    if(timer > 0){
      timer--;
    }
    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + Control.x1 * turn, 0);
    if(Control.y1 != 0){
      controller.Move(transform.forward * (Control.y1 * speed));
    }
  }
}
