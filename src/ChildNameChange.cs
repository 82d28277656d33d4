/*
 * An empty MonoBehaviour that imports DOTween but defines no members.
 */
using UnityEngine;

using DG.Tweening;

public class ChildNameChange : MonoBehaviour {
}
