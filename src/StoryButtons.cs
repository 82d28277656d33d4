using UnityEngine;

public class StoryButtons : MonoBehaviour {

  // 送り出すキャラクターID
	[SerializeField]
	private int id;
	[SerializeField]
	private int charaID;
	[SerializeField]
	private GameObject[] news;
	[SerializeField]
	private UISprite[] icons;

	/// <summary>
	/// ストーリーアイコン表示.
	/// </summary>
	public void ShowStoryIcon(int storyNum) {
		// データ挿入時に限り、代入する.
		if(charaID == -1) {
            // -1 means not yet assigned. The ID is read from createIdArray on the first call and
            // kept for later calls.
            charaID = GameManager.Instance.createIdArray[id];
		}
		// Nothing is shown or counted while the ID is still -1. Otherwise every call adds to
		// exactly one of the read/unread counters, so calling again for the same story counts it
		// twice.
		if(charaID != -1) {
			// 新アイコン処理.
			// The sprite suffix depends on the story index: 0-1 gives 1, 2-4 gives 2, and 5 or
			// more gives 3. For example, charaID 3 with storyNum 4 gives "thumbnail_c3_2". ID 10
			// always uses one fixed sprite.
			if(charaID != 10) {
				if(storyNum < 2) {
					icons[storyNum].spriteName = string.Format("thumbnail_c{0}_{1}",charaID,1);
				}
				else if (storyNum < 5) {
					icons[storyNum].spriteName = string.Format("thumbnail_c{0}_{1}",charaID,2);
				}
				else {
					icons[storyNum].spriteName = string.Format("thumbnail_c{0}_{1}",charaID,3);
				}
			}
			else {
				icons[storyNum].spriteName = "thumbnail_c11";
			}

			// 新ストーリーチェック.
			if(!GameManager.Instance.RSArrays[charaID][storyNum]) {

				news[storyNum].SetActive(true);
				GameManager.Instance.addNotYetReadCount();
			}
			else {
				GameManager.Instance.addAlreadyReadCount();
			}
		}
	}
	public void OnReadStory(int num) {
		news[num].SetActive(false);
		GameManager.Instance.OnConfirmReadCount(true);
	}
}
