/*
 * Plays the bad sound at once, then emits ten particles one second after enable.
 */
using UnityEngine;

public class dCreateFailedEffect : MonoBehaviour {

	[SerializeField]
    private ParticleSystem bad;


    // Use this for initialization
	void OnEnable () {
        Invoke( "OnEmit", 1.0f );
        GameManager.Instance.BadSE();
	}

    private void OnEmit()
    {
        bad.Emit(10);
    }
}
