using UnityEngine;

public class MotionTestManager : MonoBehaviour
{
	[SerializeField] GameObject select, motion;

	public void OnBack()
	{
		Application.LoadLevel(0);
	}

	public void OnMotion()
	{
		int num = int.Parse(UIButton.current.name);

		SingletonMonoBehaviourFast<GameManager>.Instance.OnAnimation(num+1, 0);
	}

	public void OnButton()
	{
		int num = int.Parse(UIButton.current.name);

		switch (num)
		{
			case 0:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(0, 1);
				break;
			case 1:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(0, 2);
				break;
			case 2:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(1, 1);
				break;
			case 3:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(1, 2);
				break;
			case 4:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(2, 1);
				break;
			case 5:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(2, 2);
				break;
			case 6:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(3, 1);
				break;
			case 7:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(3, 2);
				break;
			case 8:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(4, 1);
				break;
			case 9:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(4, 2);
				break;
			case 10:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(5, 1);
				break;
			case 11:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(5, 2);
				break;
			case 12:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(6, 1);
				break;
			case 13:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(6, 2);
				break;
			case 14:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(7, 1);
				break;
			case 15:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(7, 2);
				break;
			case 16:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(8, 1);
				break;
			case 17:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(8, 2);
				break;
			case 18:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(9, 1);
				break;
			case 19:
				SingletonMonoBehaviourFast<GameManager>.Instance.OnMotionTest(9, 2);
				break;
		}

		motion.SetActive(true);
		select.SetActive(false);
	}
}
