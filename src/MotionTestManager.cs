/*
 * Handles the motion test screen: each button's name is parsed as a number and turned into a game
 * manager call, and picking a test motion swaps the selection panel for the motion panel.
 */
using UnityEngine;

public class MotionTestManager : MonoBehaviour
{
	[SerializeField] GameObject select, motion;

	/// <summary>
	/// Loads the scene at build index 0.
	/// </summary>
	public void OnBack()
	{
		Application.LoadLevel(0);
	}

	public void OnMotion()
	{
		int num = int.Parse(UIButton.current.name);

		// Button names count from zero, so the button named 0 plays animation 1.
		GameManager.Instance.OnAnimation(num+1, 0);
	}

	public void OnButton()
	{
		int num = int.Parse(UIButton.current.name);

		// The cases follow one pattern: name n calls OnMotionTest(n / 2, n % 2 + 1), so 7 gives
		// (3, 2); a number outside 0–19 makes no call but still swaps the panels.
		switch (num)
		{
			case 0:
				GameManager.Instance.OnMotionTest(0, 1);
				break;
			case 1:
				GameManager.Instance.OnMotionTest(0, 2);
				break;
			case 2:
				GameManager.Instance.OnMotionTest(1, 1);
				break;
			case 3:
				GameManager.Instance.OnMotionTest(1, 2);
				break;
			case 4:
				GameManager.Instance.OnMotionTest(2, 1);
				break;
			case 5:
				GameManager.Instance.OnMotionTest(2, 2);
				break;
			case 6:
				GameManager.Instance.OnMotionTest(3, 1);
				break;
			case 7:
				GameManager.Instance.OnMotionTest(3, 2);
				break;
			case 8:
				GameManager.Instance.OnMotionTest(4, 1);
				break;
			case 9:
				GameManager.Instance.OnMotionTest(4, 2);
				break;
			case 10:
				GameManager.Instance.OnMotionTest(5, 1);
				break;
			case 11:
				GameManager.Instance.OnMotionTest(5, 2);
				break;
			case 12:
				GameManager.Instance.OnMotionTest(6, 1);
				break;
			case 13:
				GameManager.Instance.OnMotionTest(6, 2);
				break;
			case 14:
				GameManager.Instance.OnMotionTest(7, 1);
				break;
			case 15:
				GameManager.Instance.OnMotionTest(7, 2);
				break;
			case 16:
				GameManager.Instance.OnMotionTest(8, 1);
				break;
			case 17:
				GameManager.Instance.OnMotionTest(8, 2);
				break;
			case 18:
				GameManager.Instance.OnMotionTest(9, 1);
				break;
			case 19:
				GameManager.Instance.OnMotionTest(9, 2);
				break;
		}

		motion.SetActive(true);
		select.SetActive(false);
	}
}
