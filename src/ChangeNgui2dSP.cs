/*
 * Replaces each SpriteRenderer on this object and its active children with a UI2DSprite that shows
 * the same sprite using the shared material2d, once at start.
 */
using UnityEngine;

/// <summary>
/// SpriteRendererをUI2DSpriteへ変換して表示したい物の親オブジェクトにアタッチ.
/// </summary>
public class ChangeNgui2dSP : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer[] sprs;
	[SerializeField]
	private Material material2d;
	
	// Use this for initialization
	void Start () {
		sprs = GetComponentsInChildren<SpriteRenderer> ();
		foreach(SpriteRenderer spr in sprs) {
			spr.gameObject.AddComponent<UI2DSprite> ().sprite2D = spr.sprite;
            spr.gameObject.GetComponent<UI2DSprite>().material = material2d;
			// Only the SpriteRenderer component is destroyed, so the GameObject stays with its new
			// UI2DSprite.
			Destroy(spr);
		}
	}
}
