/*
 * Drives the gameplay screen's UI through three panels in turn: pre-game instructions with
 * consumable buttons, the in-game HUD, and the results screen. vOpenPreGame, vOpenHUD and
 * vOpenResults are called in that order, and each tweens out the previous panel and tweens in its
 * own. Update refreshes whichever panel root is active. Run values in CGlobals.InterimData are
 * only shown until back or retry calls vSaveValues, which folds them into CGlobals.Profile and
 * submits leaderboard scores. Ad, interstitial, leaderboard and recording callbacks are subscribed
 * in OnEnable and removed in OnDisable.
 */
using System;
using UnityEngine;
using Prime31;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Single scene controller reached through the static Instance set in Awake; gameplay code and UI
/// button callbacks call its public methods.
/// </summary>
public class CHUDControl : CBaseComponent
{
	#region C. Inspector vars.
	// IAP
    public UILabel			ConsumableCoinsLabel;
	/// <summary>
	/// The consumable arrays are indexed by the consumable's integer value, from 0 up to Max minus
	/// one, so each slot must be assigned in the same order as the enum.
	/// </summary>
	public UILabel[]		ConsumableCounts = new UILabel[(int)EConsumable.Max];
	public UILabel[]		ConsumableCosts = new UILabel[(int)EConsumable.Max];
	public UIButton[]		ConsumableButtons = new UIButton[(int)EConsumable.Max];
	public UIButton[]		ConsumableBuyButtons = new UIButton[(int)EConsumable.Max];
	public UISprite[]		ConsumableSprites = new UISprite[(int)EConsumable.Max];
	public string[]			ConsumableEnableSprites = new string[(int)EConsumable.Max];
	public string[]			ConsumableDisableSprites = new string[(int)EConsumable.Max];
	// Instructions
	public GameObject		InstructionsRoot;
	public TweenAlpha		InstructionsTweener;
	// In-game
	public GameObject		InGameRoot;
	public TweenPosition	InGameTweener;
	public UILabel			DistanceLabel;
	public UILabel			ScoreLabel;
	public UILabel			MoneyLabel;
	public UILabel			MultiplierLabel;
	// Results
	public GameObject		ResultsRoot;
	public TweenAlpha		ResultsTweener;
	public UILabel			ResultsCoinsLabel;
	public TweenLabelNumber	ResultsCoinsTweener;
	/// <summary>
	/// Rate at which the results coin counter climbs; the tween's duration is the coins earned
	/// divided by this value.
	/// </summary>
	public float			CoinsPerSecond = 10f;
	public UILabel			ResultsDistanceLabel;
	public UILabel			ResultsHighDistanceLabel;
	public UIWidget			ResultsNewHighDistanceWidget;
	public UILabel			ResultsScoreLabel;
	public UILabel			ResultsHighScoreLabel;
	public UIWidget			ResultsNewHighScoreWidget;
	public AudioClip		ResultsCoinSFX;
	public ParticleSystem	ResultsCoinVFX;
	/// <summary>
	/// Every time the counted coins cross a multiple of this value, the coin sound plays.
	/// </summary>
	public int				CoinsPerSound = 5;
	/// <summary>
	/// Every time the counted coins cross a multiple of this value, both the sound and the particle
	/// burst play.
	/// </summary>
	public int				CoinsPerEffect = 10;
	public UIButton			ResultsRetryButton;
    // Ad
    public UIWidget			BannerAdWidget;
    public UITweener		BannerAdTweener;
    public UIWidget			EveryplayRecordingWidget;
	// Countdown
	public UI2DSpriteAnimation 	LaunchingAnimation;
	public TweenLabelNumber		LabelNumTweener;
	public UILabel				CountdownLabel;
    #endregion
	
	#region D. Private vars.
    /// <summary>
    /// Profile coin total captured in vOpenPreGame before the run. The profile is not credited
    /// until vSaveValues, so labels add the run's earnings to this value to show the new total.
    /// </summary>
    private int   	m_unStartingCoins;
	/// <summary>
	/// Counter value from the previous frame. It is compared with the current frame to detect when
	/// a sound or effect threshold is crossed, and is reset to 1 each time the results tween
	/// starts.
	/// </summary>
	private float 	m_rPrevCoinLabelCount = 1f;
    private CPopupOne       m_shopPopup;
    /// <summary>
    /// Per-message weights for strGetPost, shared by every instance. A freshly used message is
    /// pushed up by 5 so it is not chosen again right away.
    /// </summary>
    private static int[]    ms_aUseCount = new int[6];
    #endregion
    
    #region E. Properties.
    public static CHUDControl    Instance 		{ get; private set; }
	/// <summary>
	/// Set only by vToggleRecordSession. It is true only when the toggle is on and the platform
	/// supports recording.
	/// </summary>
	public static bool		     fRecordSession	{ get; private set; }
    #endregion
    
    #region I. Public methods.
	public void vToggleRecordSession()
	{
		// UIToggle.current is only set while a toggle is firing its callback, so this must be
		// wired as a toggle's change handler.
		CHUDControl.fRecordSession = UIToggle.current.value && Everyplay.IsRecordingSupported();
	}
	
    public void vOpenPreGame()
    {
        // Taken before the run starts so the HUD and results can show starting coins plus earnings
        // without the profile changing mid-run.
        m_unStartingCoins = CGlobals.Profile.unCoins;

        switch (CGlobals.InterimData.eGameMode)
		{
		case CGameplayScreen.EGameMode.Classic:
        	// Classic multiplier is the equipped missile's score multiplier, doubled when the coin
        	// doubler is owned. For example, 1.5 becomes 3.0. Unicorn mode always uses 1, and any
        	// other mode keeps whatever value was already stored.
        	CGlobals.InterimData.rMultiplier = CMissileDataManager.msr_aMissileDatas[(int)CGlobals.Profile.eEquippedMissile].rScoreMultiplier
                                             * (CGlobals.Profile.fCoinDoubler ? 2f : 1f);
			break;
		case CGameplayScreen.EGameMode.Unicorn:
        	CGlobals.InterimData.rMultiplier = 1f;
			break;
		}
        
        if ( ResultsTweener.gameObject.activeSelf == true )
		{
			// vOpenResults sets a 3 s delay on this tweener, so it is cleared here, otherwise
			// closing the results would also wait 3 s.
			ResultsTweener.delay = 0f;
            // Once the fade-out ends, the panel is hidden and the coin tween and label are reset,
            // so the next results screen starts counting from 0.
            ResultsTweener.SetOnFinished( delegate
            										{
			ResultsTweener.gameObject.SetActive(false);
			                                        ResultsCoinsTweener.enabled = false;
                                                    ResultsCoinsTweener.ResetToBeginning();
                                                    ResultsCoinsLabel.text = "0";
                                                    } );
            ResultsTweener.PlayReverse();
		}
		
        // Launch this screen...
        InstructionsTweener.gameObject.SetActive(true);
        // Replaces any finish callback left from an earlier reverse that would deactivate this
        // panel.
        InstructionsTweener.SetOnFinished( delegate{} );
        InstructionsTweener.PlayForward();
        
    }
    
    public void vOpenHUD()
    {
		// Check new achievements
        if (CGlobals.Profile.eEquippedMissile == EMissileType.Taepodong8 && !CGlobals.Profile.fAchievementUnlocked(EAchievement.RideTaepodong8))
        {
            CGlobals.Profile.vUnlockAchievement(EAchievement.RideTaepodong8);
        }
        if (CGlobals.Profile.eEquippedMissile == EMissileType.GiantRabbit && !CGlobals.Profile.fAchievementUnlocked(EAchievement.RideGiantRabbit))
        {
            CGlobals.Profile.vUnlockAchievement(EAchievement.RideGiantRabbit);
        }
	
        // The banner is only created after the ad area has finished tweening in (see
        // vBannerAdAreaAvailable).
        BannerAdTweener.SetOnFinished(vBannerAdAreaAvailable);
        BannerAdTweener.PlayForward();
        
        // Un-LAUNCH previous screen...
        if (InstructionsTweener.gameObject.activeSelf == true)
        {
            InstructionsTweener.SetOnFinished( delegate{ InstructionsTweener.gameObject.SetActive(false); } );
            InstructionsTweener.PlayReverse();
        }
        
        // Launch this screen...
        InGameTweener.gameObject.SetActive(true);
        // Clears the deactivate callback set when this panel was last tweened out, so it stays
        // visible after tweening in.
        InGameTweener.SetOnFinished( delegate{} );
        InGameTweener.PlayForward();
	}
    
    public void vOpenResults()
    {
        // Un-LAUNCH previous screen...
        if (InGameTweener.gameObject.activeSelf == true)
        {
            InGameTweener.SetOnFinished( delegate{ InGameTweener.gameObject.SetActive(false); } );
            InGameTweener.PlayReverse();
        }
		
        // Launch this screen...
        ResultsTweener.gameObject.SetActive(true);
        // Results wait 3 s before appearing. The recording coroutine waits the same delay, so
        // recording stops just as the panel starts to show.
        ResultsTweener.delay = 3f;
		StartCoroutine(coEveryplayFinish(ResultsTweener.delay));
        // When the results panel finishes fading in, the shop prompt may open and the coin counter
        // is set up to count from 0 to the coins earned.
        ResultsTweener.SetOnFinished( delegate
        										{
													vOpenShopPrompt();
            
                                                    // Set the label stuff...
                                                    m_rPrevCoinLabelCount = 1f;
                                                    ResultsCoinsLabel.text = "0";
                                                    ResultsCoinsTweener.enabled = false;
                                                    ResultsCoinsTweener.delay = 1f;
                                                    ResultsCoinsTweener.from = 0f;
                                                    ResultsCoinsTweener.to = CGlobals.InterimData.rMoneyEarned;
                                                    // Duration in seconds. For example, 45 coins at 10
                                                    // per second counts for 4.5 s after the 1 s delay.
                                                    ResultsCoinsTweener.duration = CGlobals.InterimData.rMoneyEarned / CoinsPerSecond;
                                                    ResultsCoinsTweener.ResetToBeginning();										
                                                    // Final flourish when counting completes. The label
                                                    // is overwritten with the profile total (starting
                                                    // coins plus rounded earnings) rather than the run's
                                                    // earnings alone.
                                                    ResultsCoinsTweener.SetOnFinished( delegate
																						{
                                                        								NGUITools.PlaySound(ResultsCoinSFX);
                                                        								ResultsCoinVFX.Play();
                                                        								ResultsCoinsLabel.text = (m_unStartingCoins + Mathf.RoundToInt(CGlobals.InterimData.rMoneyEarned)).ToString();
                                                    									} );
                                                    ResultsCoinsTweener.PlayForward();
                                                    } );
        ResultsTweener.PlayForward();
		
        if (!CGlobals.Profile.fRemoveAds)
        {
            AdMobAndroid.refreshAd();
        }
    }
    
	/// <summary>
	/// Waits out the results delay, then, if a recording is running, stops it, attaches this run's
	/// distance, score, coins and multiplier as metadata, and opens the sharing dialog.
	/// </summary>
	public IEnumerator coEveryplayFinish(float p_rWaitTime)
	{
		// Leave in here for toggling recording.
		Debug.Log("coEveryplayFinish");
		
	    yield return new WaitForSeconds(p_rWaitTime);
		
		Debug.Log("Finish everyplay recording");

	    if (Everyplay.IsRecording())
		{
			Debug.Log("EVERYPLAY -> Stop Recording, Edit Meta Data, and Share");
	        Everyplay.StopRecording();
			Dictionary<string, object> dictMetadata = new Dictionary<string, object> ();
			dictMetadata.Add("Distance", CGlobals.InterimData.rDistance);
			dictMetadata.Add("Score", CGlobals.InterimData.unScore);
			dictMetadata.Add("Coins", CGlobals.InterimData.rMoneyEarned);
			dictMetadata.Add("Multiplier", CGlobals.InterimData.rMultiplier);
			Everyplay.SetMetadata(dictMetadata);
			Everyplay.ShowSharingModal();
	    }
	}
	
    public void vOnBackPressed()
    {
        // Saving must happen before vClearData, which wipes the run values that vSaveValues reads.
        vSaveValues();
        
        CGlobals.InterimData.vClearData();
        
        CTools.vFadeToScene("scn_MainMenu");

        FlurryCombo.vLogEvent("menu_gameover_back");
    }
	
	/// <summary>
	/// Saves the run, clears it, then either shows a cached interstitial or resets gameplay at
	/// once. When an interstitial is shown, the reset waits for vOnDidFinishInterstitialEvent.
	/// </summary>
	public void vOnRetryPressed()
    {
        vSaveValues();
        
        CGlobals.InterimData.vClearData();
		
        if (!CGlobals.Profile.fRemoveAds)
        {
            Debug.Log("Ads enabled...try interstitial.");
            // The "Gameplay" interstitial is cached in Start. If caching has not finished or
            // failed, the game resets immediately instead.
            if (Chartboost.hasCachedInterstitial("Gameplay"))
            {
                Debug.Log("------ SHOWING INTERSTITIAL: \"Gameplay\"");
                Chartboost.showInterstitial("Gameplay");
            }
            else
            {
                Debug.Log("------ NO INTERSTITIAL AVAILABLE FOR: \"Gameplay\"");
                CGameplayScreen.Instance.vReset();
            }
        }
        else
        {
            Debug.Log("Ads disabled...reset.");
            CGameplayScreen.Instance.vReset();
        }

        FlurryCombo.vLogEvent("menu_gameover_replay");
    }

    public void vOnFacebookPressed()
    {
        CPopupFacebook.vOpenPost(strGetPost());

        FlurryCombo.vLogEvent("menu_gameover_facebook");
    }
    
    public void vOnTwitterPressed()
    {		
        CPopupTwitter.vOpenTweet(strGetPost());
        
        FlurryCombo.vLogEvent("menu_gameover_twitter");
    }
	
	/// <summary>
	/// Tapping the results panel skips the coin count-up. It stops the tween, clears its finish
	/// callback so the sound and effect are not played twice, and then jumps straight to the final
	/// total.
	/// </summary>
	public void vOnResultsPanelPressed()
	{
		if (ResultsCoinsTweener.enabled)
		{
			ResultsCoinsTweener.enabled = false;
			ResultsCoinsTweener.SetOnFinished( delegate{} );
                                                    NGUITools.PlaySound(ResultsCoinSFX);
                                                    ResultsCoinVFX.Play();
			ResultsCoinsLabel.text = (m_unStartingCoins + Mathf.RoundToInt(CGlobals.InterimData.rMoneyEarned)).ToString();
		}
	}
	
	/// <summary>
	/// Runs as a consumable button's click handler and relies on UIButton.current to tell which one
	/// was tapped.
	/// </summary>
	public void vUseConsumableTapped()
    {
        // Get the consumable that got tapped...
        UIButton pButton = UIButton.current;
        EConsumable eConsumableJustUsed = EConsumable.Nil;
        // The enum value is advanced once per slot checked before the comparison, so a match at
        // slot i yields Nil advanced i + 1 steps.
        for (int i = 0; i < (int)EConsumable.Max; ++i)
        {
            eConsumableJustUsed += 1;
            if (pButton == ConsumableButtons[i])
            {
                break;
            }
        }
        
        // Handle
        if (!CGlobals.Profile.fConsumableHas(eConsumableJustUsed))
        {
            CShop.vOpenShop(CShop.EShopPane.Consumables);
        }
        else
        {
            CGameplayScreen.Instance.vUseConsumable(eConsumableJustUsed);
            
            // In case the player used a consumable before the missile was launched in-game
            CGameplayScreen.Instance.vInput();
        }
    }
	
    /// <summary>
    /// Buy buttons only respond during PreGame and always open the IAP pane, whichever slot was
    /// tapped.
    /// </summary>
    public void vBuyConsumableIAPTapped()
    {
        if (CGameplayScreen.State != CGameplayScreen.EState.PreGame) 
		{
			return;
		}
	
        // Get the consumable that got tapped...
        UIButton pButton = UIButton.current;
        EConsumable eConsumable = EConsumable.Nil;
        for (int i = 0; i < (int)EConsumable.Max; ++i)
        {
            eConsumable += 1;
            if (pButton == ConsumableBuyButtons[i])
            {
                break;
            }
        }
        
        CShop.vOpenShop(CShop.EShopPane.IAP);
    }
    #endregion
	
	#region II. Private methods.
	// Unity events
    private void Awake()
    {
        // The last instance to awake becomes the one other code reaches through Instance.
        Instance = this;
    }
    
    private void Start()
    {
        // Set the banner ad widget...
        GameObject pAdRoot = GameObject.FindWithTag("AdRoot");
        BannerAdTweener = pAdRoot.GetComponent<UITweener>();
        BannerAdWidget = pAdRoot.transform.GetChild(0).GetComponent<UIWidget>();
        // Anchors the bottom of the results panel to the banner widget so results sit above the ad
        // area.
        ResultsRoot.GetComponent<UIWidget>().bottomAnchor.target = BannerAdWidget.transform;
        
        // Results FX
        GameObject pResultsFX = GameObject.FindWithTag("ResultsFX");
        ResultsCoinVFX = pResultsFX.GetComponent<ParticleSystem>();

        if (!CGlobals.Profile.fRemoveAds)
        {
            Debug.Log("------ CACHING INTERSTITIAL AD: \"Gameplay\"");
            Chartboost.cacheInterstitial("Gameplay");
        }

        // The recording toggle is shown only when both recording and the SDK are supported.
        EveryplayRecordingWidget.gameObject.SetActive(Everyplay.IsRecordingSupported() && Everyplay.IsSupported());
		
		// samsung SM-T230NU bug
		if ( SystemInfo.deviceModel.CompareTo("samsung SM-T230NU") == 0 )
		{
			EveryplayRecordingWidget.gameObject.SetActive(false);
		}

        StartCoroutine(coUpdate(4f));
    }
    
    private void Update()
    {
        // Only one panel is refreshed per frame. The else-if chain gives instructions priority
        // over the HUD, and the HUD priority over results, while panels overlap during tweens.
        if (InstructionsRoot.activeSelf)
        {
            vUpdateConsumables();
            vUpdateInstructions();
        }
        else  if (InGameRoot.activeSelf)
        {
            vUpdateHUD();
        }
        else if (ResultsRoot.activeSelf)
        {
            vUpdateResults();

            // Handle back button
            if (Input.GetKeyDown(KeyCode.Escape)) 
            {
                vOnBackPressed();
                return;
            }

            // Disable retry button if dialog...
            ResultsRetryButton.isEnabled = m_shopPopup == null;
                
            #region Ugly
            // Results tween sfx
            if (ResultsCoinsTweener.enabled)
            {
                // Floor each count modulo the thresholds. When the remainder drops from one frame
                // to the next, a multiple was crossed. For example, 9.6 gives 9 and 10.2 gives 0
                // for a period of 10, which plays sound and effect. With 4.8 and 5.1 the period-5
                // remainder goes from 4 to 0, so only the sound plays.
                int nPreviousSFX = Mathf.FloorToInt(m_rPrevCoinLabelCount) % CoinsPerSound;
                int nPrevious = Mathf.FloorToInt(m_rPrevCoinLabelCount) % CoinsPerEffect;
                
                float rCoinLabelCount = ResultsCoinsTweener.value;
                int nCurrentSFX = Mathf.FloorToInt(rCoinLabelCount) % CoinsPerSound;
                int nCurrent = Mathf.FloorToInt(rCoinLabelCount) % CoinsPerEffect;
              
                if (nPrevious > nCurrent)
                {
                    NGUITools.PlaySound(ResultsCoinSFX);
                    ResultsCoinVFX.Play();
                }
                else if (nPreviousSFX > nCurrentSFX)
                {
                    NGUITools.PlaySound(ResultsCoinSFX);
                }
                
                m_rPrevCoinLabelCount = rCoinLabelCount;

                   
            }
            #endregion Ugly
        }
    }

    private void OnEnable()
    {        
        // GPG
        GPGManager.submitScoreSucceededEvent += vOnDidSubmitScore;
        GPGManager.submitScoreFailedEvent += vOnDidFailToSubmitScore;
        
        // ChartBoost
        ChartboostAndroidManager.didCacheInterstitialEvent += vOnDidCacheInterstitialEvent;
        ChartboostAndroidManager.didFailToCacheInterstitialEvent += vOnDidFailToLoadInterstitialEvent;
        ChartboostAndroidManager.didFinishInterstitialEvent += vOnDidFinishInterstitialEvent;

        // AdMob
        AdMobAndroidManager.dismissingScreenEvent += vOnDismissingScreenEvent;
        AdMobAndroidManager.failedToReceiveAdEvent += vOnFailedToReceiveAdEvent;
        AdMobAndroidManager.leavingApplicationEvent += vOnLeavingApplicationEvent;
        AdMobAndroidManager.presentingScreenEvent += vOnPresentingScreenEvent;
        AdMobAndroidManager.receivedAdEvent += vOnReceivedAdEvent;
	}
    
    /// <summary>
    /// Each handler added in OnEnable is removed here, so the static manager events do not keep
    /// calling into a disabled or destroyed controller.
    /// </summary>
    private void OnDisable()
    {
        // GPG
        GPGManager.submitScoreSucceededEvent -= vOnDidSubmitScore;
        GPGManager.submitScoreFailedEvent -= vOnDidFailToSubmitScore;
                
        // ChartBoost
        ChartboostAndroidManager.didCacheInterstitialEvent -= vOnDidCacheInterstitialEvent;
        ChartboostAndroidManager.didFailToCacheInterstitialEvent -= vOnDidFailToLoadInterstitialEvent;
        ChartboostAndroidManager.didFinishInterstitialEvent -= vOnDidFinishInterstitialEvent;
        
        // AdMob
        AdMobAndroidManager.dismissingScreenEvent -= vOnDismissingScreenEvent;
        AdMobAndroidManager.failedToReceiveAdEvent -= vOnFailedToReceiveAdEvent;
        AdMobAndroidManager.leavingApplicationEvent -= vOnLeavingApplicationEvent;
        AdMobAndroidManager.presentingScreenEvent -= vOnPresentingScreenEvent;
        AdMobAndroidManager.receivedAdEvent -= vOnReceivedAdEvent;
    }
    
    private void OnDestroy()
    {
        AdMobAndroid.destroyBanner();
    }
    
    /// <summary>
    /// Overrides the base component's slow update. Unlike Update, it checks every root
    /// independently, so overlapping panels are all refreshed.
    /// </summary>
    protected override void vSlowUpdate()
    {
        if (InstructionsRoot.activeSelf)
        {
            vUpdateConsumables();
            vUpdateInstructions();
        }
        if (InGameRoot.activeSelf)
        {
            vUpdateHUD();
        }
        if (ResultsRoot.activeSelf)
        {
            vUpdateResults();
        }
    }
    
    private void vOpenShopPrompt()
    {
        // The prompt is only considered when the run did not beat the stored high score.
        if (CGlobals.Profile.unHighScore > CGlobals.InterimData.unScore)
        {
            // The counter defaults to 20, so the first qualifying run prompts at once. After a
            // prompt it resets to 0 and grows by 1 per qualifying run, so 20 runs pass before the
            // next prompt.
            int nPromptCount = PlayerPrefs.GetInt("promptcount", 20);
            if (nPromptCount >= 20)
            {
                // Open the alert dialog
                m_shopPopup = CPopupOne.Open("Never Have Trouble Again!",
												"Launch the Great Leader further and faster with power ups and new rockets. Go to the Shop of Abundance to gear up and conquer the skies!",
                                            	"Visit Shop",
                                                true,
                                                delegate(int nChoice)
                                                {
                                                    // Visit shop if the user so chooses
                                                    if (nChoice == 1) 
                                                    {
                                                        CShop.vOpenShop(CShop.EShopPane.Max);
                                                    }
                                                } );
					// Reset count
					PlayerPrefs.SetInt("promptcount", 0);
            }
            else
            {
                PlayerPrefs.SetInt("promptcount", nPromptCount + 1);
            }
        }
		
		// Saved on every call, even when no count changed.
		PlayerPrefs.Save();
    }
	#endregion
	
    #region III. Helper methods.
    /// <summary>
    /// Picks one of the social messages, fills in the run's values, and appends the shared suffix.
    /// Both the Facebook and Twitter posts use it.
    /// </summary>
    private string strGetPost()
    {
        // Randomize the post...
        int nMsg;
        // Each draw lowers the chosen weight, and the draw is accepted once the weight is 0 or
        // below, after which the weight is raised by 5. Starting from all zeros, a first pick of 2
        // leaves weight[2] at 4, so that message must be drawn four more times before it can win
        // again.
        do
        {
            nMsg = CRandomizer.nRandomInRange(0, 5);
            ms_aUseCount[nMsg]--;
        } while (ms_aUseCount[nMsg] > 0);
        ms_aUseCount[nMsg] += 5;
        
        // Replace wildcards...
        string strMessage = Localization.Get("social_" + (nMsg + 1).ToString("D2"));        
        // The <d>, <s> and <r> placeholders become distance to two decimals, the obstacle count,
        // and the equipped missile's name.
        strMessage = strMessage.Replace("<d>", CGlobals.InterimData.rDistance.ToString("F2"));
        strMessage = strMessage.Replace("<s>", CGlobals.InterimData.unObstacles.ToString());
        strMessage = strMessage.Replace("<r>", CMissileDataManager.msr_aMissileDatas[(int)CGlobals.Profile.eEquippedMissile].strGetName());
        strMessage += (" " + Localization.Get("social_append"));
        
        // That's a wrap...
        return strMessage;
    }
    
    /// <summary>
    /// Commits the finished run to the profile: coins, all-time totals, per-mode high score and
    /// distance, achievements and leaderboard submissions. It must run before vClearData.
    /// </summary>
    private void vSaveValues()
    {
        // Money
        CGlobals.Profile.unCoins += Mathf.RoundToInt(CGlobals.InterimData.rMoneyEarned);

        // Score
		switch (CGlobals.InterimData.eGameMode)
		{
		case CGameplayScreen.EGameMode.Classic:
        	CGlobals.Profile.unAllTimeScore += CGlobals.InterimData.unScore;
			break;
		case CGameplayScreen.EGameMode.Unicorn:
        	CGlobals.Profile.unAllTimeScoreUnicorn += CGlobals.InterimData.unScore;
			break;
		}
		
		switch (CGlobals.InterimData.eGameMode)
		{
		case CGameplayScreen.EGameMode.Classic:
	        if (CGlobals.InterimData.unScore > CGlobals.Profile.unHighScore)
	        {
	            CGlobals.Profile.unHighScore = CGlobals.InterimData.unScore;
	
	            FlurryCombo.vLogEvent("gameplay_highscore_score", new Dictionary<string, string> {
	            {
	                "Score", CGlobals.InterimData.unScore.ToString()
	            }
	            });
	        }
	        // The score is submitted whether or not it beat the stored high score.
	        vSubmitToLeaderboard((uint)CGlobals.InterimData.unScore, ELeaderboard.HighScore);
			break;
		case CGameplayScreen.EGameMode.Unicorn:
	        if (CGlobals.InterimData.unScore > CGlobals.Profile.unHighScoreUnicorn)
	        {
	            CGlobals.Profile.unHighScoreUnicorn = CGlobals.InterimData.unScore;
	        }
            // Every saved Unicorn run unlocks this achievement.
            CGlobals.Profile.vUnlockAchievement(EAchievement.UnicornRider);
	        vSubmitToLeaderboard((uint)CGlobals.InterimData.unScore, ELeaderboard.HighScoreUnicorn);
			break;
		}

        // Distance
		switch (CGlobals.InterimData.eGameMode)
		{
		case CGameplayScreen.EGameMode.Classic:
        	CGlobals.Profile.rAllTimeDistance += CGlobals.InterimData.rDistance;
			break;
		case CGameplayScreen.EGameMode.Unicorn:
        	CGlobals.Profile.rAllTimeDistanceUnicorn += CGlobals.InterimData.rDistance;
			break;
		}
        
		switch (CGlobals.InterimData.eGameMode)
		{
		case CGameplayScreen.EGameMode.Classic:
	        if (CGlobals.InterimData.rDistance > CGlobals.Profile.rHighDistance)
	        {
	            CGlobals.Profile.rHighDistance = CGlobals.InterimData.rDistance;
	
	            // High distance achievements
	            if (CGlobals.InterimData.rDistance >= 10f)
	            {
	                CGlobals.Profile.vUnlockAchievement(EAchievement.Distance10);
	            }
	            if (CGlobals.InterimData.rDistance >= 20f)
	            {
	                CGlobals.Profile.vUnlockAchievement(EAchievement.Distance20);
	            }
	            if (CGlobals.InterimData.rDistance >= 50f)
	            {
	                CGlobals.Profile.vUnlockAchievement(EAchievement.Distance50);
	            }
	            if (CGlobals.InterimData.rDistance >= 100f)
	            {
	                CGlobals.Profile.vUnlockAchievement(EAchievement.Distance100);
	            }
	
	            FlurryCombo.vLogEvent("gameplay_highscore_distance", new Dictionary<string, string> {
	            {
	                "Distance", CGlobals.InterimData.rDistance.ToString()
	            }
	            });
	        }
			break;
		case CGameplayScreen.EGameMode.Unicorn:
	        if (CGlobals.InterimData.rDistance > CGlobals.Profile.rHighDistanceUnicorn)
	        {
	            CGlobals.Profile.rHighDistanceUnicorn = CGlobals.InterimData.rDistance;
	        }
			break;
		}
		
		switch (CGlobals.InterimData.eGameMode)
		{
		case CGameplayScreen.EGameMode.Classic:
	        // Convert.ToInt64 rounds to the nearest whole number, with ties going to even, so 12.5
	        // submits 12 and 13.7 submits 14.
	        vSubmitToLeaderboard((uint)Convert.ToInt64(CGlobals.InterimData.rDistance), ELeaderboard.HighDistance);
			break;
		case CGameplayScreen.EGameMode.Unicorn:
	        vSubmitToLeaderboard((uint)Convert.ToInt64(CGlobals.InterimData.rDistance), ELeaderboard.HighDistanceUnicorn);
			break;
		}
		
        // Xtra distance achievements
		if (CGlobals.InterimData.eGameMode == CGameplayScreen.EGameMode.Classic)
		{
	        // Every Classic run adds its distance to all three total-distance achievements,
	        // whether or not it is a record.
	        CGlobals.Profile.vIncrementAchievement(EAchievement.TotalDistance100, CGlobals.InterimData.rDistance);
	        CGlobals.Profile.vIncrementAchievement(EAchievement.TotalDistance500, CGlobals.InterimData.rDistance);
	        CGlobals.Profile.vIncrementAchievement(EAchievement.TotalDistance1000, CGlobals.InterimData.rDistance);
		}
	}
	
	/// <summary>
	/// Refreshes the coin total and each consumable slot every frame while the instructions panel
	/// is up.
	/// </summary>
	private void vUpdateConsumables()
    {
        ConsumableCoinsLabel.text = CGlobals.Profile.unCoins.ToString();
        for (int i = 0; i < (int)EConsumable.Max; ++i)
        {
            // Enable button if user has it OR can afford it
            int nCount = CGlobals.Profile.unConsumableCount((EConsumable)i);
            int nCost = CConsumableDataManager.msr_aConsumableDatas[i].unCost;
            // A slot is usable when the player owns one or can afford one, and only while no
            // consumable is active.
            ConsumableButtons[i].isEnabled = (nCount > 0 || CGlobals.Profile.unCoins >= nCost) &&
                                             CGameplayScreen.eConsumableActive == EConsumable.Nil;

            ConsumableCounts[i].text = "X " + nCount.ToString();
            ConsumableCosts[i].text = nCost.ToString();
            // The owned count and the price swap visibility. The buy button shows only when none
            // are owned and the price is out of reach. For example, with 30 coins, a cost of 50
            // and none owned, the button is disabled and the price and buy button are shown.
            ConsumableCounts[i].gameObject.SetActive(nCount > 0);
            ConsumableCosts[i].gameObject.SetActive(nCount <= 0);
            ConsumableBuyButtons[i].gameObject.SetActive(nCount == 0 && CGlobals.Profile.unCoins < nCost);
        }
    }
    
    private void vUpdateInstructions()
    {
    }

    private void vUpdateHUD()
    {
        DistanceLabel.text = CGlobals.InterimData.rDistance.ToString("N2");
        ScoreLabel.text = CGlobals.InterimData.unScore.ToString();
        // Shows the running total the player will have: starting coins plus rounded earnings so
        // far.
        MoneyLabel.text = (m_unStartingCoins + Mathf.RoundToInt(CGlobals.InterimData.rMoneyEarned)).ToString();
        MultiplierLabel.text = "X " + CGlobals.InterimData.rMultiplier.ToString("F1");
    }

    /// <summary>
    /// Compares run values with the profile's stored bests. This only works because vSaveValues has
    /// not run yet; after saving, the "new high" badges could never light up.
    /// </summary>
    public void vUpdateResults()
    {
        ResultsDistanceLabel.text = CGlobals.InterimData.rDistance.ToString("N2");
        ResultsScoreLabel.text = CGlobals.InterimData.unScore.ToString();
		switch (CGlobals.InterimData.eGameMode)
		{
		case CGameplayScreen.EGameMode.Classic:
	        // The best shown is the larger of the run and the stored best. The badge is fully
	        // visible only when the run strictly beats the stored value.
	        ResultsHighDistanceLabel.text = (CGlobals.InterimData.rDistance > CGlobals.Profile.rHighDistance ?
	                                         CGlobals.InterimData.rDistance : CGlobals.Profile.rHighDistance).ToString("N2");
	        ResultsNewHighDistanceWidget.alpha = CGlobals.InterimData.rDistance > CGlobals.Profile.rHighDistance ? 1f : 0f;
	        ResultsHighScoreLabel.text = (CGlobals.InterimData.unScore > CGlobals.Profile.unHighScore ?
	                                      CGlobals.InterimData.unScore : CGlobals.Profile.unHighScore).ToString();
	        ResultsNewHighScoreWidget.alpha = CGlobals.InterimData.unScore > CGlobals.Profile.unHighScore ? 1f : 0f;			
			break;
		case CGameplayScreen.EGameMode.Unicorn:
	        ResultsHighDistanceLabel.text = (CGlobals.InterimData.rDistance > CGlobals.Profile.rHighDistanceUnicorn ?
	                                         CGlobals.InterimData.rDistance : CGlobals.Profile.rHighDistanceUnicorn).ToString("N2");
	        ResultsNewHighDistanceWidget.alpha = CGlobals.InterimData.rDistance > CGlobals.Profile.rHighDistanceUnicorn ? 1f : 0f;
	        ResultsHighScoreLabel.text = (CGlobals.InterimData.unScore > CGlobals.Profile.unHighScoreUnicorn ?
	                                      CGlobals.InterimData.unScore : CGlobals.Profile.unHighScoreUnicorn).ToString();
	        ResultsNewHighScoreWidget.alpha = CGlobals.InterimData.unScore > CGlobals.Profile.unHighScoreUnicorn ? 1f : 0f;						
			break;
		}
    }

    // GPG
    private void vOnDidSubmitScore(string p_strBoardID, Dictionary<string, object> p_dictExtra)
    {
        Debug.Log("vOnDidSubmitScore( ) -> LeaderboardID: " + p_strBoardID);
        // logObject is an extension method on the result dictionary.
        p_dictExtra.logObject();
    }
    
    private void vOnDidFailToSubmitScore(string p_strBoardID, string p_strError)
    {                
        FlurryCombo.vLogError("Social Error", "vOnDidFailToSubmitScore( ) -> LeaderboardID: " + p_strBoardID + ", Error: " + p_strError, "CHUDControl.cs");
        Debug.LogError("vOnDidFailToSubmitScore( ) -> LeaderboardID: " + p_strBoardID + ", Error: " + p_strError);
    }
    
    // ChartBoost
    private void vOnDidCacheInterstitialEvent(string p_strLocation)
    {
        Debug.Log("vOnDidCacheInterstitialEvent: " + p_strLocation);
    }

    private void vOnDidFailToLoadInterstitialEvent(string p_strLocation, string p_strMsg)
    {
        FlurryCombo.vLogError("Ad Error", "vOnDidFailToLoadInterstitialEvent: " + p_strLocation + ", error: " + p_strMsg, "CHUDControl.cs");
                
        Debug.LogWarning("vOnDidFailToLoadInterstitialEvent: " + p_strLocation + ", error: " + p_strMsg);
    }  
    
    private void vOnDidFinishInterstitialEvent(string p_strLocation, string p_strMsg)
    {
        Debug.Log("vOnDidFinishInterstitialEvent. Location: " + p_strLocation + ", reason: " + p_strMsg);
        
        // Completes a deferred retry: vOnRetryPressed leaves the reset to this event whenever it
        // showed an interstitial.
        CGameplayScreen.Instance.vReset();    
    }
    
    // AdMob
    private void vBannerAdAreaAvailable()
    {
        if (!CGlobals.Profile.fRemoveAds)
        {
            AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_UNIT_ID",
                                      AdMobAndroidAd.phone320x50, 
                                      AdMobAdPlacement.BottomCenter);
        }
    }
        
    // Submit scores
    private void vSubmitToLeaderboard(uint p_unScore, ELeaderboard p_eLeaderboard)
    {
        Debug.Log("--Submitting distance of " + p_unScore + 
				  " to leaderboard ID \"" + 
				  CLeaderboardDataManager.msr_aLeaderboardDatas[(int)p_eLeaderboard].strKey + "\"");
			
        // Send it up
        if (PlayGameServices.isSignedIn() && !string.IsNullOrEmpty(CLeaderboardDataManager.msr_aLeaderboardDatas[(int)p_eLeaderboard].strKey))
        {
            PlayGameServices.submitScore(CLeaderboardDataManager.msr_aLeaderboardDatas[(int)p_eLeaderboard].strKey, p_unScore);
        }
    }
    
    // AdMob
    private void vOnDismissingScreenEvent()
    {
        Debug.Log("vOnDismissingScreenEvent");
        
        // Reset time scale back to normal
        Time.timeScale = 1;
    }
    
    private void vOnLeavingApplicationEvent()
    {
        Debug.Log("vOnLeavingApplicationEvent");
        
        // This method is called when the user clicks on an ad which will cause them to leave your app and either go
        // to the Google Play store or the device's internet browser.
        // This is usually a good place to pause your game.
        Time.timeScale = 0;
        
        // Log user click on ad
        FlurryCombo.vLogEvent("menu_ad_subbanner");
    }
    
    private void vOnPresentingScreenEvent()
    {
        Debug.Log("vOnPresentingScreenEvent");
    }
    
    private void vOnReceivedAdEvent()
    {
        Debug.Log("vOnReceivedAdEvent");
    }
    
    /// <summary>
    /// Failed banner loads are logged to analytics and the console. No retry is made here.
    /// </summary>
    private void vOnFailedToReceiveAdEvent(string p_strMsg)
    {
        FlurryCombo.vLogError("Ad Error", "vOnFailedToReceiveAdEvent: " + p_strMsg, "CHUDControl.cs");
                
        Debug.LogWarning("vOnFailedToReceiveAdEvent: " + p_strMsg);
    }
	#endregion Helpers
}
