/*
 * Serializable talk data: three multi-line string arrays, plus face, body and voice integer arrays
 * suffixed 2 and 3.
 */
using UnityEngine;
using System;

[Serializable]
public class TapTalk {
  [Multiline] public string[] talkStage1;
  [Multiline] public string[] talkStage2;
  [Multiline] public string[] talkStage3;
  public int[] face2;
  public int[] body2;
  public int[] voice2;
  public int[] face3;
  public int[] body3;
  public int[] voice3;
}
