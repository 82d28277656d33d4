/*
 * Holds four UIButton references assigned in the Inspector and adds no behaviour of its own.
 */
using UnityEngine;

public class AnimeBtns : MonoBehaviour {
  [SerializeField] private UIButton dereBtn;
  [SerializeField] private UIButton doyaBtn;
  [SerializeField] private UIButton sleepBtn;
  [SerializeField] private UIButton songBtn;
}
