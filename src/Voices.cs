/*
 * A serializable wrapper holding an array of audio clips that are assigned in the Inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class Voices {
  public AudioClip[] voice;
}
