/*
 * Runs a paged shop screen whose prices, owned counts and purchases all go through GameManager.
 * Start reads the page count from the centering grid and fills six price labels. Each enable
 * refreshes owned counts and asks GameManager whether an ad is ready, and that answer comes back
 * through UnityAds to toggle the ad button. The arrow buttons and the grid's scroll-finished
 * callback share tempPage: the arrows change it and re-center the grid, and the callback re-syncs
 * it from the centered child's name and sets the arrow states at both ends.
 */
using UnityEngine;
using DG.Tweening;

public class ShopManager : ScreenManager
{
	[SerializeField]
	private UILabel[] valueLabels;

	[SerializeField]
	private UILabel[] countLabels;

	[SerializeField]
	private int pageMax;

	[SerializeField]
	private int tempPage;

	[SerializeField]
	private UIButton arrowL;

	[SerializeField]
	private UIButton arrowR;

	[SerializeField]
	private UIButton unityAdsBtn;

	[SerializeField]
	private string tempCenter;

	[SerializeField]
	private UICenterOnChild grid;

	[SerializeField]
	public UIButton[] nonConsumeBtns;

	private void Start()
	{
		// pageMax is the last child index, so a grid with six pages gives 5, which is where
		// OnRight stops.
		this.pageMax = this.grid.transform.childCount - 1;
		// Hooking onFinished lets swipe-driven scrolling update tempPage and the arrows as well,
		// not only arrow taps.
		this.grid.onFinished = this.OnScrollFinished;
		// Runs 0 to 5 inclusive, six price labels, so valueLabels needs at least six entries.
		for (int i = 0; i <= 5; i++)
		{
			this.valueLabels[i].text = string.Format("价格 {0}BP", GameManager.Instance.getItemValue(i));
		}
	}

	private void OnEnable()
	{
		this.OnUpdateItemCount();
		GameManager.Instance.isReadyShopUnityAds();
	}

	private void OnDisable()
	{
		// Resets the chosen purchase quantity so the next visit starts at one.
		GameManager.Instance.selectItemBuyCount = 1;
	}

	public void OnUpdateItemCount()
	{
		for (int i = 0; i < 6; i++)
		{
			this.countLabels[i].text = string.Format("所持 {0}个", GameManager.Instance.consumeItems[i]);
		}
		// Only index 5's price is recomputed on each refresh; indices 0 to 4 are written once in
		// Start.
		this.valueLabels[5].text = string.Format("价格 {0}BP", GameManager.Instance.getItemValue(5));
	}

	public void UnityAds(bool ok)
	{
		this.unityAdsBtn.isEnabled = ok;
	}

	public void OnTap(string num)
	{
		// The button passes its item index as a string; int.Parse throws if it is not numeric.
		GameManager.Instance.selectItem = int.Parse(num);
		GameManager.Instance.dialogManager.ShowBuyConfirm();
	}

	public void OnTap2(string num)
	{
		// "0" to "4" map to the five non-consumable purchases and "5" to "10" to BuyItem1 to
		// BuyItem6; any other string does nothing.
		switch (num)
		{
			case "0":
				GameManager.Instance.purcharManager.BuyNonConsume1();
				break;
			case "1":
				GameManager.Instance.purcharManager.BuyNonConsume2();
				break;
			case "2":
				GameManager.Instance.purcharManager.BuyNonConsume3();
				break;
			case "3":
				GameManager.Instance.purcharManager.BuyNonConsume4();
				break;
			case "4":
				GameManager.Instance.purcharManager.BuyNonConsume5();
				break;
			case "5":
				GameManager.Instance.purcharManager.BuyItem1();
				break;
			case "6":
				GameManager.Instance.purcharManager.BuyItem2();
				break;
			case "7":
				GameManager.Instance.purcharManager.BuyItem3();
				break;
			case "8":
				GameManager.Instance.purcharManager.BuyItem4();
				break;
			case "9":
				GameManager.Instance.purcharManager.BuyItem5();
				break;
			case "10":
				GameManager.Instance.purcharManager.BuyItem6();
				break;
		}
	}

	public void OnLeft()
	{
		if (this.tempPage == 0)
		{
			return;
		}
		this.tempPage--;
		this.grid.CenterOn(this.grid.transform.GetChild(this.tempPage));
	}

	public void OnRight()
	{
		if (this.tempPage == this.pageMax)
		{
			return;
		}
		this.tempPage++;
		this.grid.CenterOn(this.grid.transform.GetChild(this.tempPage));
	}

	private void OnScrollFinished()
	{
		string name = this.grid.centeredObject.name;
		// Skips repeated callbacks while the same child stays centered.
		if (this.tempCenter.Equals(name))
		{
			return;
		}
		this.tempCenter = name;
		// Child names "0" to "5" map straight to page indices; page 0 disables the left arrow and
		// page 5 the right one, and unknown names change only tempCenter.
		switch (name)
		{
			case "0":
				this.tempPage = 0;
				this.arrowL.isEnabled = false;
				this.arrowR.isEnabled = true;
				return;
			case "1":
				this.tempPage = 1;
				this.arrowL.isEnabled = true;
				this.arrowR.isEnabled = true;
				return;
			case "2":
				this.tempPage = 2;
				this.arrowL.isEnabled = true;
				this.arrowR.isEnabled = true;
				return;
			case "3":
				this.tempPage = 3;
				this.arrowL.isEnabled = true;
				this.arrowR.isEnabled = true;
				return;
			case "4":
				this.tempPage = 4;
				this.arrowL.isEnabled = true;
				this.arrowR.isEnabled = true;
				return;
			case "5":
				this.tempPage = 5;
				this.arrowL.isEnabled = true;
				this.arrowR.isEnabled = false;
				break;
			default:
				return;
		}
	}
}
