/*
 * Shared state and default handlers for platform features such as ads, rating, newsletter,
 * purchase and web pages. Static flags record whether the game is full, rated or newsletter-sent,
 * and whether ads are shown. Buttons register themselves in these static fields when they wake,
 * and read the flags to set their own visibility. The static setters update a flag and toggle the
 * registered button if one exists. The virtual instance methods are reached through the static
 * support reference. Their defaults mostly log, and several of them set flags or call xpromo.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ExternSupport : MonoBehaviour {
	public static ExternSupport support;

	//button
	public static bool full = true;
	public static UpgradeShow	 upgrade_btn;
	public static bool game_rated = true;
	public static RateShow		 rate_show;
	public static bool newsletter_sent = true;
	public static NewsletterBtn	 newsletter;
	public static bool show_ads = true;

	public static void Init() {
	}

	public virtual void StartAds() {
		Debug.Log("restart ads");
	}

	public virtual void StopAds() {
		Debug.Log("stop ads");
	}

	public virtual void MoreGames() {
		xpromo.CreateMoreGamesUI();
		Debug.Log("more games");
	}

	/// <summary>
	/// Calls RateGame(true), which hides any registered rate button and marks the game rated, so a
	/// button that wakes later also stays hidden.
	/// </summary>
	public virtual void StartRating() {
		RateGame(true);
		Debug.Log("start rating");
	}

	public virtual void ShowNewsletter() {
		SendNewsletter(true);
		Debug.Log("show newsletter");
	}

    public virtual void TellaFriend() {
		xpromo.TellAFriend();
		Debug.Log("tell a friend");
	}

	public virtual void CreateLandingPageUI() {
		xpromo.CreateLandingPageUI();
		Debug.Log("Createlangingpage");
	}

	/// <summary>
	/// Unlocks locally through SetDemo(false), which sets full to true and deactivates the upgrade
	/// button tree.
	/// </summary>
	public virtual void Purchase() {
		SetDemo(false);
		Debug.Log("purchase");
	}

	public virtual void Rate() {
		RateGame(true);
		Debug.Log("rate");
	}

	public virtual void ShowWebTerms() {
		Debug.Log("show web terms");
	}

	public virtual void ShowWebPrivacy() {
		Debug.Log("show web privacy");
	}

	public virtual void ShowWebSupport() {
		Debug.Log("show web support");
	}
	
	public virtual void Share() {
		Debug.Log("share");
	}

	public virtual void ShowAchievements() {
		Debug.Log("show achievements");
	}

	public virtual void _SetClientString(string str) {}

	/// <summary>
	/// The button is visible only while unrated. For example, RateGame(false) sets rate_show active
	/// and game_rated to false.
	/// </summary>
	public static void RateGame(bool rate) {
		if(rate_show) {
			rate_show.gameObject.active = !rate;
		}
		game_rated = rate;
	}

	public static void SendNewsletter(bool send) {
		if(newsletter) {
			newsletter.gameObject.active = !send;
		}
		newsletter_sent = send;
	}

	/// <summary>
	/// Passing true shows the upgrade button tree and clears full. Passing false hides the tree and
	/// sets full.
	/// </summary>
	public static void SetDemo(bool demo) {
		if(upgrade_btn) {
			upgrade_btn.gameObject.SetActiveRecursively(demo);
		}

		full = !demo;
	}

	/// <summary>
	/// Nothing happens until support is assigned, so calls made earlier are dropped.
	/// </summary>
	public static void SetClientString(string str) {
		if(support) {
			print("client string " + str);
			support._SetClientString(str);
		}
	}

	/// <summary>
	/// Resolved against symbols linked into the app binary rather than a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern string GetBundleId();

	[DllImport ("__Internal")]
    public static extern void TriggerAlert(string title, string message);

	public virtual void StartMainMenu() {}

	public virtual void UpdateMainMenu() {}

	public virtual void DestroyMainMenu() {}

	public virtual void Report(string report) {
		Debug.Log("report " + report);
	}
}
