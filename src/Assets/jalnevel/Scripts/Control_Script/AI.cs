/*
 * Tells its Hide_Show to respawn when this object is destroyed.
 */
using UnityEngine;

public class AI : MonoBehaviour {

  public Hide_Show hide_show;

  void OnDestroy () {
    hide_show.respawn = true;
  }
}
