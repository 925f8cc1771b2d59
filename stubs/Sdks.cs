// Plain stand-ins for the outside code that src/ uses beside the engine: the ConsoliAds ad SDK
// (prints each call; showing the rewarded-video ad counts as watched to the end), the Soomla
// billing SDK (answers unpaid), the PlayerPrefsX prefs helper, the RCC car camera, and the
// namespaces that LevelManager names in using lines only.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds ();
	public static event Action onRewardedVideoAdCompletedEvent;

	/// <summary>The SDK's settings: the ad index that is a rewarded video, and the addresses.</summary>
	public int rewardedVideoAd = -1;
	public string supportEmail = "support@example.com";
	public string moreFunURL = "https://example.com/more-games";

	public void ShowBanner () => Console.WriteLine ("Ad: banner shown");
	public void HideBanner () => Console.WriteLine ("Ad: banner hidden");
	public void ShowAd (int index)
	{
		Console.WriteLine ("Ad: ShowAd " + index);
		if (index == rewardedVideoAd) onRewardedVideoAdCompletedEvent?.Invoke ();
	}
	public void LogScreen (string screen) => Console.WriteLine ("Ad: LogScreen " + screen);
	public void LogEvent (string category, string action, string label, int value) =>
		Console.WriteLine ($"Ad: LogEvent {category} {action} {label} {value}");
	public string MoreFunURL () => moreFunURL;
}

public static class PlayerPrefsX
{
	public static bool GetBool (string key, bool fallback = false) => PlayerPrefs.HasKey (key) ? PlayerPrefs.GetInt (key) == 1 : fallback;
	public static void SetBool (string key, bool value) => PlayerPrefs.SetInt (key, value ? 1 : 0);
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}

namespace Soomla.Store
{
	public class VirtualGood
	{
		public string ItemId;
		public VirtualGood (string itemId) { ItemId = itemId; }
	}

	public static class StoreInventory
	{
		public static void BuyItem (string itemId) => Console.WriteLine ("Billing: " + itemId + " not paid, nothing given");
	}

	public static class SoomlaStore
	{
		public static void RestoreTransactions () => Console.WriteLine ("Billing: restored nothing");
	}
}

namespace UnityEngine.Advertisements { class Placeholder { } }
namespace DarkArtsStudios.ScreenshotCreator.Runtime { class Placeholder { } }
