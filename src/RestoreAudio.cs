/*
 * Resets the global audio listener volume to full when the object starts.
 */
using UnityEngine;

public class RestoreAudio : MonoBehaviour {

  void Start () {
    AudioListener.volume = 1f;
  }

}
