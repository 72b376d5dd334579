/*
 * Turns this object each frame to face the object named Camera, which it finds once in Start.
 */
using UnityEngine;

public class Clouds : MonoBehaviour {
  public GameObject cam;
  void Start () {
    cam = GameObject.Find("Camera");
  }
	void Update () {
    transform.LookAt(cam.transform.position);
		
	}
}
