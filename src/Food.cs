/*
 * Serializable data, editable in the Inspector, holding multi-line text entries alongside integer
 * face, body and voice arrays.
 */
using UnityEngine;
using System;

[Serializable]
public class Food {
  [SerializeField] [Multiline] public string[] text;
  [SerializeField] public int[] face;
  [SerializeField] public int[] body;
  [SerializeField] public int[] voice;
}
