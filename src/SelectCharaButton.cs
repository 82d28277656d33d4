using UnityEngine;

//キャラ選択ボタン
public class SelectCharaButton : MonoBehaviour
{
	[SerializeField]int id;			//キャラの表示順番
	
	[SerializeField]UIButton myBtn;	//ボタン
	[SerializeField]UISprite mySP;	//自身の画像
	
	//タップ
	public void OnTap()
	{
		GameManager.Instance.ShowDetail(id);
	}

	//段階によって画像を変更
	public void ChangeSP(int stage)
	{
		//段階が0なら未所持の状態
		if (stage == 0)
		{
			//ボタン反応無し
			myBtn.isEnabled = false;

			//画像を影にして原型を表示する
			mySP.color = Color.black;
		}
		//段階が分かっていれば指定した画像を表示
		else
		{
			//ボタン反応有り
			myBtn.isEnabled = true;

			//通常のカラーを指定
			mySP.color = Color.white;
			mySP.spriteName = string.Format("thumbnail_c{0}_{1}", id, stage);
		}
	}
}
