// Stand-ins for the local notification, analytics, ad and social share plug-ins: each logs what the
// scripts ask of it and keeps its state; the rewarded movie plays through at once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
	public static readonly T Instance = new T();
}

public class UM_NotificationController
{
	internal readonly List<string> scheduled = new List<string>();

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		scheduled.Add(title + ": " + message);
		Debug.Log("Notification in " + seconds + " s: " + title + " " + message);
		return scheduled.Count;
	}

	public void CancelAllLocalNotifications() { scheduled.Clear(); }
}

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics Client = new GoogleAnalytics();
	string hit;

	public void CreateHit(Enum type) { hit = type.ToString(); }
	public void SetEventCategory(string category) { hit += " " + category.Trim(); }
	public void SetEventAction(string action) { hit += " / " + action.Trim(); }
	public void SetEventLabel(string label) { hit += " / " + label.Trim(); }
	public void Send() { Debug.Log("Analytics: " + hit); }
	public void SendScreenHit(string screen) { Debug.Log("Analytics: SCREEN " + screen.Trim()); }
}

public class AdfurikunUtility : MonoBehaviour
{
	internal bool bannerShown;

	public void addCustomCenter(string appId, bool test) { }

	public void showCustomSizeAd(int index)
	{
		if (!bannerShown) Debug.Log("Ad: banner shown");
		bannerShown = true;
	}

	public void hideCustomSizeAd(int index)
	{
		if (bannerShown) Debug.Log("Ad: banner hidden");
		bannerShown = false;
	}

	public void showIntersAd(GameObject target, int index) { Debug.Log("Ad: interstitial shown"); }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { PREPARE_SUCCESS, START_PLAYING, FINISHED_PLAYING, FAILED_PLAYING, AD_CLOSE }

	GameObject source;

	public void setMovieRewardSrcObject(GameObject target) { source = target; }

	/// <summary>
	/// Always true here, whereas the ad plug-in reports whether a reward movie has loaded.
	/// </summary>
	public bool isPreparedMovieReward() { return true; }

	public void playMovieReward()
	{
		Debug.Log("Ad: reward movie played");
		foreach (var status in new[] { ADF_MovieStatus.START_PLAYING, ADF_MovieStatus.FINISHED_PLAYING, ADF_MovieStatus.AD_CLOSE })
		{
			source.SendMessage("MovieRewardCallback", new ArrayList { (int)status, "movie", "reward" });
		}
	}
}

public static class SocialConnector
{
	public enum ServiceType { Twitter }

	public static void PostMessage(ServiceType service, string text, string url, string imagePath)
	{
		Debug.Log("Share on " + service + ": " + text.Trim() + " [" + imagePath + "]");
	}
}
