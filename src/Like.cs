/*
 * A serializable wrapper around one integer array that can be edited in the Inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class Like {
  public int[] likes;
}
