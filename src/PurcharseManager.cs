/*
 * Connects the game's purchase buttons to the UM_InAppPurchaseManager store wrapper and turns
 * completed purchases into in-game rewards. Awake subscribes the purchase and connection handlers,
 * and Start initializes billing and re-applies any non-consumable already owned. Each Buy method
 * shows the loading frame and starts a purchase by product ID. The purchase-finished handler then
 * hides the frame and, on success, grants the reward and sends an analytics event. The
 * non-consumable reward mapping appears in both InitPurcharse and giveItem, so a new
 * non-consumable needs adding to both.
 */
using UnityEngine;
using System;
using DG.Tweening;




public class PurcharseManager : BaseIOSFeaturePreview
{


		/// <summary>
		/// Consumable product IDs; giveItem adds a fixed currency amount for each one.
		/// </summary>
		public const string CONSUMABLE_PRODUCT_ID1 = "kanojobp500";
		public const string CONSUMABLE_PRODUCT_ID2 = "kanojobp1040";
		public const string CONSUMABLE_PRODUCT_ID3 = "kanojobp2150";
		public const string CONSUMABLE_PRODUCT_ID4 = "kanojobp4000";
		public const string CONSUMABLE_PRODUCT_ID5 = "kanojobp6200";
		public const string CONSUMABLE_PRODUCT_ID6 = "kanojobp12000";


		
		/// <summary>
		/// Non-consumable IDs; the fifth grants the rewards of the first three together.
		/// </summary>
		public const string NONCONSUMABLE_PRODUCT_ID1 = "nonconsume01";          //白銀
		
		public const string NONCONSUMABLE_PRODUCT_ID2 = "nonconsume02";          //黄金

		public const string NONCONSUMABLE_PRODUCT_ID3 = "nonconsume03";          //単身
		public const string NONCONSUMABLE_PRODUCT_ID4 = "nonconsume04";        //広告干渉

		public const string NONCONSUMABLE_PRODUCT_ID5 = "nonconsume05";          //三重




		private void Awake()
		{
				Debug.Log("PurcharseManager : Awake");

				// Subscribing in Awake, which runs before Start calls Init, puts the handlers in
				// place before billing initialization begins.
				UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
				UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnConnectFinished;
		}

		private void Start()
		{
				Debug.Log("PurcharseManager : Start");
				InitPurcharse();


		}



		public void InitPurcharse(){
				Debug.Log("PurcharseManager : InitPurcharse");
				// This handler unsubscribes itself after its first call, so each InitPurcharse
				// call gets one connection report, while OnConnectFinished from Awake stays
				// subscribed.
				UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
				UM_InAppPurchaseManager.instance.Init();
				// Ownership is checked right after Init so that bought non-consumables are
				// re-applied each time this runs; product 5 re-applies 1, 2 and 3 but not 4.
				if (UM_InAppPurchaseManager.Instance.IsProductPurchased(NONCONSUMABLE_PRODUCT_ID1)){
								
								GameManager.Instance.OnBuyNonConsume1();
						}

				if (UM_InAppPurchaseManager.Instance.IsProductPurchased(NONCONSUMABLE_PRODUCT_ID2)){
								GameManager.Instance.OnBuyNonConsume2();
						}
				if (UM_InAppPurchaseManager.Instance.IsProductPurchased(NONCONSUMABLE_PRODUCT_ID3)){
								GameManager.Instance.OnBuyNonConsume3();
						}
				
				if (UM_InAppPurchaseManager.Instance.IsProductPurchased(NONCONSUMABLE_PRODUCT_ID4)){
								GameManager.Instance.OnBuyNonConsume4();
						}

				if (UM_InAppPurchaseManager.Instance.IsProductPurchased(NONCONSUMABLE_PRODUCT_ID5)){
						
								GameManager.Instance.OnBuyNonConsume1();
								GameManager.Instance.OnBuyNonConsume2();
								GameManager.Instance.OnBuyNonConsume3();
						}
		}





		public void BuyItem1 ()
		{
				BuyGameItem (CONSUMABLE_PRODUCT_ID1);
		}
		public void BuyItem2 ()
		{
				BuyGameItem (CONSUMABLE_PRODUCT_ID2);
		}
		public void BuyItem3 ()
		{
				BuyGameItem (CONSUMABLE_PRODUCT_ID3);
		}
		public void BuyItem4 ()
		{
				BuyGameItem (CONSUMABLE_PRODUCT_ID4);
		}
		public void BuyItem5 ()
		{
				BuyGameItem (CONSUMABLE_PRODUCT_ID5);
		}
		
		public void BuyItem6 ()
		{
				BuyGameItem (CONSUMABLE_PRODUCT_ID6);
		}



		public void BuyNonConsume1(){
				BuyGameItem (NONCONSUMABLE_PRODUCT_ID1);
		}

		public void BuyNonConsume2(){
				BuyGameItem (NONCONSUMABLE_PRODUCT_ID2);
		}


		public void BuyNonConsume3(){		
				BuyGameItem (NONCONSUMABLE_PRODUCT_ID3);
		}

		public void BuyNonConsume4(){
				BuyGameItem (NONCONSUMABLE_PRODUCT_ID4);
		}

		public void BuyNonConsume5(){
				BuyGameItem (NONCONSUMABLE_PRODUCT_ID5);
		}



		public void Restore(){
				
				// Restore goes straight to the IOSInAppPurchaseManager singleton rather than
				// through UM_InAppPurchaseManager.
				ISN_Singleton<IOSInAppPurchaseManager>.instance.restorePurchases();
		}

		

		private void BuyGameItem (string productID)
		{
				Debug.Log ("Try Buy : " + productID);

				//　課金処理開始時ローディング出す。
				Debug.Log ("Billing Loading Start");
				// The loading frame opened here is closed in OnPurchaseFlowFinishedAction, whether
				// the purchase succeeds or fails.
				GameManager.Instance.loadManager.LoadingActive ();

				UM_InAppPurchaseManager.instance.Purchase(productID);
		}


		/// <summary>
		/// Maps a purchased product ID to its reward and an analytics event. The category is set
		/// before the switch and the hit is sent after it, so an ID matching no case still sends a
		/// hit without SetEventAction being called.
		/// </summary>
		private void giveItem (string productID){
				GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
				GoogleAnalytics.Client.SetEventCategory("购买氪金道具  ");
				switch (productID){
				// Each consumable adds the amount that its ID ends with; for example,
				// CONSUMABLE_PRODUCT_ID2 adds 1040.
				case CONSUMABLE_PRODUCT_ID1:
								GameManager.Instance.addCurrencyFree(500);
								GoogleAnalytics.Client.SetEventAction("500BP");
						break;
				
				case CONSUMABLE_PRODUCT_ID2:
						GameManager.Instance.addCurrencyFree(1040);
						GoogleAnalytics.Client.SetEventAction("1040BP");
						break;
				case CONSUMABLE_PRODUCT_ID3:
						GameManager.Instance.addCurrencyFree(2150);
						GoogleAnalytics.Client.SetEventAction("2150BP");
						break;

				case CONSUMABLE_PRODUCT_ID4:
						GameManager.Instance.addCurrencyFree(4000);
						GoogleAnalytics.Client.SetEventAction("4000BP");
						break;
				case CONSUMABLE_PRODUCT_ID5:
						GameManager.Instance.addCurrencyFree(6200);
						GoogleAnalytics.Client.SetEventAction("6200BP");
						break;
				case CONSUMABLE_PRODUCT_ID6:
						GameManager.Instance.addCurrencyFree(12000);
						GoogleAnalytics.Client.SetEventAction("12000BP");
						break;


				case NONCONSUMABLE_PRODUCT_ID1:
						GameManager.Instance.OnBuyNonConsume1();
						GoogleAnalytics.Client.SetEventAction("白银之手   ");
						break;
				case NONCONSUMABLE_PRODUCT_ID2:
						GameManager.Instance.OnBuyNonConsume2();
						GoogleAnalytics.Client.SetEventAction("黄金之手   ");
						break;
				case NONCONSUMABLE_PRODUCT_ID3:
						GameManager.Instance.OnBuyNonConsume3();
						GoogleAnalytics.Client.SetEventAction("单身＋ ");
						break;
				case NONCONSUMABLE_PRODUCT_ID4:
						GameManager.Instance.OnBuyNonConsume4();
						GoogleAnalytics.Client.SetEventAction("广告干扰器 ");
						break;
				case NONCONSUMABLE_PRODUCT_ID5:
						GameManager.Instance.OnBuyNonConsume1();
						GameManager.Instance.OnBuyNonConsume2();
						GameManager.Instance.OnBuyNonConsume3();
						GoogleAnalytics.Client.SetEventAction("三重礼包   ");
						break;
			
				}
				GoogleAnalytics.Client.Send();
		}


		void OnConnectFinished (UM_BillingConnectionResult result){

				if (result.isSuccess){

						Debug.Log ("Billing init Success : " + result);

				}else{
						Debug.Log("Billing init Failed : " + result);
				}
		}
		


		void OnPurchaseFlowFinishedAction (UM_PurchaseResult result)
		{		//resultにはproductIDが入っているはずです。
				Debug.Log ("Purchase Flow Finish Action ! ");

			

				//　課金処理終了時にローディングをしまう。
				Debug.Log ("Billing Loading End");
				GameManager.Instance.loadManager.NotActive ();


				// Rewards are granted only on success; a failed purchase is just logged, and the
				// loading frame is already closed above.
				if (result.isSuccess) {
						Debug.Log ("Add Item");
						Debug.Log("Product " + result.product.id + " purchase Success");
						
						giveItem(result.product.id);
						
				} else {
						
						
						Debug.Log ("Product " + result.product.id + " purchase Failed");
				}
			
		}
	
	
		void OnBillingConnectFinishedAction (UM_BillingConnectionResult result)
		{
				Debug.Log ("Billing Connect Finish Action ! ");

				// Unsubscribing here makes this a one-shot handler for the connection started by
				// InitPurcharse.
				UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
		
				if (result.isSuccess) {
						Debug.Log ("Connected : " + result);
				} else {
						Debug.Log ("Failed to connect : " + result);
				}
		}
	


}
