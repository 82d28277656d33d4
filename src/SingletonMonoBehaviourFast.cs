/*
 * Generic singleton base for MonoBehaviours. Instance finds and caches the first T component on an
 * object tagged "GameController", and Awake registers the first instance and removes any later
 * duplicates.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviourFast<T> : MonoBehaviour
	where T : SingletonMonoBehaviourFast<T> {

	protected static T instance;

	protected static readonly string[] findTags = new []{
		"GameController"
	};

	public static T Instance {
		get {
			if (instance == null) {
				var type = typeof(T);

				foreach (var tag in findTags) {
					var gameObjects = GameObject.FindGameObjectsWithTag (tag);
					for (var i = 0; i < gameObjects.Length; i++) {
						instance = gameObjects [i].GetComponent (type) as T;

						if (instance != null) {
							return instance;
						}
					}
				}

				// While nothing is found, each access repeats the search and logs this warning,
				// then returns null.
				Debug.LogWarning (string.Format("{0} is not found", type.Name));
			}

			return instance;
		}
	}

	protected virtual void Awake () {
		CheckInstance ();
	}

	protected bool CheckInstance () {
		if (instance == null) {
			instance = this as T;
			return true;
		}
		else if (Instance == this) {
			return true;
		}
		// Only the duplicate component is destroyed, not its GameObject.
		Destroy (this);
		return false;
	}
}
