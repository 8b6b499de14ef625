/*
 * Controls the main menu. Button handlers open the mission, shop, options and rating flows or
 * platform services, and the Android back key opens or closes an exit prompt. Visibility is the
 * widget alpha, 1 or 0, and vBackPressed acts only while it is 1. The static Instance is set in
 * Awake, focus changes feed the Facebook link coroutine, and the rating reward is granted through
 * the UniRate callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class CMainMenuScreen : CBaseComponent
{
	public UIWidget ThisWidget;

	public UIWidget SocialWidget;

	public UIButton FacebookButton;

	public UIButton TwitterButton;

	public UIButton RateButton;

	public UIButton PlayButton;

	public UIButton ShopButton;

	public UIButton OptionsButton;

	public UIButton AchievementsButton;

	public UIButton LeaderboardsButton;

	public UIButton EveryplayButton;

	public AudioClip BackButtonSFX;

	private CPopupTwo m_ExitPopup;

	private bool m_fLeftApp;

	public static CMainMenuScreen Instance
	{
		get;
		private set;
	}

	private void Awake()
	{
		CMainMenuScreen.Instance = this;
	}

	private void Start()
	{
		Debug.Log("Device Model: " + SystemInfo.deviceModel);
		Debug.Log("Device Name: " + SystemInfo.deviceName);
		Debug.Log("Device Type: " + SystemInfo.deviceType);
        // The recording button shows only when both recording and the service are supported, and
        // one device model is excluded below.
        this.EveryplayButton.gameObject.SetActive(Everyplay.IsRecordingSupported() && Everyplay.IsSupported());
		if (SystemInfo.deviceModel.CompareTo("samsung SM-T230NU") == 0)
		{
			this.EveryplayButton.gameObject.SetActive(false);
		}
		this.vSetRateButton();
	}

	private void OnDestroy()
	{
		// UniRate is kept across scenes, so the handler subscribed in Start is taken off here.
		UniRate.Instance.OnUserAttemptToRate -= this.vUserRated;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.vBackPressed();
		}
	}

	private void OnApplicationFocus(bool p_fFocus)
	{
		// Losing focus while coOpenFacebook waits means the app link opened.
		this.m_fLeftApp = !p_fFocus;
	}

	public void vOnPlayPressed()
	{
		// Choice 1 starts Classic and choice 2 starts Unicorn; any other choice leaves the menu
		// open.
		CPopupMissions.vOpen(delegate (int p_nChoice)
		{
			if (p_nChoice == 1)
			{
				CGlobals.InterimData.eGameMode = CGameplayScreen.EGameMode.Classic;
				CTools.vFadeToScene("scn_Game");
				FlurryCombo.vLogEvent("menu_main_launch");
			}
			else if (p_nChoice == 2)
            {
				CGlobals.InterimData.eGameMode = CGameplayScreen.EGameMode.Unicorn;
				CTools.vFadeToScene("scn_Game_Unicorn");
				FlurryCombo.vLogEvent("menu_main_launch");
			}
		});
	}

	public void vOnShopPressed()
	{
		CShop.Instance.vRefreshAll();
		// The shop is given vOpen to call back, and the menu is hidden in the meantime.
		CShop.vOpenShop(CShop.EShopPane.Max, this.vOpen);
		this.vClose();
		FlurryCombo.vLogEvent("menu_main_shop");
	}

	public void vOnFacebookPressed()
	{
		FlurryCombo.vLogEvent("menu_main_community");
		StartCoroutine(this.coOpenFacebook());
	}

	public void vOnTwitterPressed()
	{
	}

	public void vOnEveryplayPressed()
	{
		Everyplay.Show();
	}

	public void vOnLeaderboardsPressed()
	{
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboards();
			FlurryCombo.vLogEvent("menu_main_leaderboards");
        }
        else
        {
            // If the user is not signed in, choosing Yes (choice 1) starts a sign-in; the
            // leaderboard is not shown afterwards.
            CPopupTwo.vOpen("NOT SIGNED IN", "It doesn't look like you're signed into Google Play.  Would you like to try and sign in?", "Yes", "No", true, delegate(int p_nChoice) {
                if (p_nChoice == 1)
                {
                    PlayGameServices.authenticate();
                }
            });   
        }
	}

	public void vOnAchievementsPressed()
	{
        if (PlayGameServices.isSignedIn())
        {
		    PlayGameServices.showAchievements();
			FlurryCombo.vLogEvent("menu_main_achievements");
        }
        else
        {
            CPopupTwo.vOpen("NOT SIGNED IN", "It doesn't look like you're signed into Google Play.  Would you like to try and sign in?", "Yes", "No", true, delegate(int p_nChoice) {
                if (p_nChoice == 1)
                {
                    PlayGameServices.authenticate();
                }
            });   
        }
	}

	public void vOnOptionsPressed()
	{
		CPopupOptions.vOpen(null);
		FlurryCombo.vLogEvent("menu_main_options");
	}

	public void vOnRatePressed()
	{
		UniRate.Instance.ShowPrompt();
	}

	public void vUserRated()
	{
		Debug.Log("user attempted to rate");
		CShop.Instance.vPlayVFX();
		// Grants 100 coins and saves at once, then hides the button so the reward is not offered
		// again here.
		CGlobals.Profile.unCoins += 100;
		CGlobals.Instance.vSaveActiveProfile();
		this.RateButton.gameObject.SetActive(false);
	}

	public void vOpen()
	{
		this.ThisWidget.alpha = 1f;
	}

	public void vClose()
	{
		this.ThisWidget.alpha = 0f;
	}

	private void vSetRateButton()
	{
		// The button is hidden once this version has been rated.
		this.RateButton.gameObject.SetActive(!UniRate.Instance.ratedThisVersion);
		// Subscribed once per Start; OnDestroy removes it.
		UniRate.Instance.OnUserAttemptToRate += this.vUserRated;
	}

	private void vBackPressed()
	{
		// Any open options screen or other popup takes the back key, so nothing happens here.
		if (UnityEngine.Object.FindObjectOfType<CPopupOptions>())
		{
			return;
		}
		if (UnityEngine.Object.FindObjectOfType<CPopup>())
		{
			return;
		}
		if (this.ThisWidget.alpha == 1f && Application.platform == RuntimePlatform.Android)
		{
			// The first back press opens the exit prompt and keeps a reference to it, and the next
			// press closes it. A destroyed popup compares equal to null in Unity, so a new prompt
			// can open after that.
			if (this.m_ExitPopup == null)
			{
				this.m_ExitPopup = CPopupTwo.Open("EXIT?", "Are you sure you want to give up?  How would our Glorious Leader feel about that?", "Quit", "Continue", true, delegate(int p_nChoice)
				{
					if (p_nChoice == 1)
					{
						Application.Quit();
					}
				});
				NGUITools.PlaySound(this.BackButtonSFX);
			}
			else
			{
				this.m_ExitPopup.vForceClose();
			}
		}
	}

	private IEnumerator coOpenFacebook()
	{
		Application.OpenURL("fb://profile/000000000000000");
		// After one second of scaled time, a lost focus means the app took the link; otherwise the
		// web page is opened instead.
		yield return new WaitForSeconds(1f);
		if (this.m_fLeftApp)
		{
			this.m_fLeftApp = false;
		}
		else
		{
			Application.OpenURL("http://www.facebook.com/examplegamepage");
		}
	}
}
