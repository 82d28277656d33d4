/*
 * Reuses instances of one prefab kept as children of this object. Both Get methods take the first
 * inactive child, or clone the prefab under the pool when every child is active, then place and
 * activate it. An instance is free again once it is deactivated.
 */
using UnityEngine;

//プール：非アクティブなインスタンスを使い回す
public class Pool : MonoBehaviour
{
	[SerializeField] GameObject prefab;

	//ワールド座標に表示
	public GameObject GetInstance(Vector3 position)
	{
		GameObject obj = GetFree();
		obj.transform.position = position;
		obj.SetActive(true);
		return obj;
	}

	//ローカル座標に表示
	public GameObject GetInstanceLocal(Vector3 localPosition)
	{
		GameObject obj = GetFree();
		obj.transform.localPosition = localPosition;
		obj.SetActive(true);
		return obj;
	}

	//画像を変更（これから表示するものも含む）
	public void ChangeSP(string spriteName)
	{
		foreach (UISprite sp in prefab.GetComponentsInChildren<UISprite>(true)) sp.spriteName = spriteName;
		foreach (UISprite sp in GetComponentsInChildren<UISprite>(true)) sp.spriteName = spriteName;
	}

	//空きがなければプレハブを複製
	GameObject GetFree()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject child = transform.GetChild(i).gameObject;
			if (!child.activeSelf) return child;
		}
		GameObject obj = Instantiate(prefab, transform);
		// Keeps the prefab's name, without the suffix that Instantiate adds to clones.
		obj.name = prefab.name;
		return obj;
	}
}
