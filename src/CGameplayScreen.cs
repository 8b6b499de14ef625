/*
 * Runs one round of the game as a state machine that moves through PreGame, Launching, Gameplay
 * and PostGame, and exposes the current instance, state and active power-up effects through static
 * properties for other code to read. Presses on the tagged input collider call vInput, which
 * starts a launch from any state other than Gameplay or Launching and boosts the dictator during
 * Gameplay. Update waits until the launch voice clip and animation have both finished before
 * entering Gameplay, and from then on drives the dictator, environment and obstacles each frame.
 * Consumables set the speed, width and invulnerability values before play; vDictatorHit spends
 * invulnerability or ends the run, and PostGame logs a recap. Awake must run before Start, because
 * vReset uses the dictator that Awake picks.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class CGameplayScreen : CBaseComponent 
{
    public enum EState
    {
        Nil = -1,
        PreGame,
        Launching,
        Gameplay,
        PostGame,
        Max,
    }

    public enum EGameMode
    {
        Nil = -1,
        Classic,
        Unicorn,
        Max,
    }

    static public CGameplayScreen Instance { get; private set; }
    /// <summary>
    /// Only vChangeState sets this, and only after its switch has run, so it still holds the
    /// previous state while entry actions execute.
    /// </summary>
    static public EState State { get; private set; }

    static public CLilDic Dictator { get { return Instance.m_Dictator; } }
    /// <summary>
    /// vUseConsumable replaces this only with an equal or higher enum value, so it holds the
    /// highest-ranked consumable used this round until its effect ends.
    /// </summary>
    static public EConsumable eConsumableActive { get; private set; }    
    static public float rSpeedMultiplier { get; private set; }
    static public float rWidthMultiplier { get; private set; }
    /// <summary>
    /// Seconds left on the width boost. Update counts it down with smoothDeltaTime in every state
    /// except Launching.
    /// </summary>
    static public float rWidthTimer { get; private set; }
    /// <summary>
    /// Number of hits vDictatorHit absorbs before the dictator dies.
    /// </summary>
    static public int nInvulnerability { get; private set; }

    public GameObject AdRoot;
    public GameObject UIRoot;

    private GameObject InputCollider;
    private CHUDControl HUD;
    public CEnvironment EnvironmentManager;
    public CObstacleManager ObstacleManager;
    public AudioClip BoostSFX;
    public AudioClip CrashSFX;
    public AudioClip ScoreSFX;
    public AudioClip EndCognacSFX;
    public AudioClip EndDoubleRainbowSFX;
    public AudioClip EndBasketBallSFX;
    public AudioClip LaunchingVO;
    public UI2DSpriteAnimation LaunchingAnimation;
    public UITweener DoubleRainbowTweener;

    private bool m_fMoveEnvironment;
    private bool m_fSpawnObstacles;

    private CLilDic m_Dictator;
    /// <summary>
    /// Indexed by EMissileType value. Awake activates the one entry matching the equipped or
    /// overridden missile.
    /// </summary>
    public CLilDic[] Dictators = new CLilDic[(int)EMissileType.Max];

    public float DistancePerSecond = 1f;
    /// <summary>
    /// Any value other than Nil replaces the profile's equipped missile in Awake.
    /// </summary>
    public EMissileType MissileOverride = EMissileType.Nil;
	
	/// <summary>
	/// Recreated on each PreGame. PostGame uses Add, which throws on a key that already exists, so
	/// each recap needs a PreGame to have run since the previous one.
	/// </summary>
	private Dictionary<string, string> m_dictAnalytics = new Dictionary<string, string>();

    void Awake()
    {
        Instance = this;
        GameObject.Instantiate(AdRoot);
        GameObject UIRootInstance = (GameObject)GameObject.Instantiate(UIRoot);
        HUD = UIRootInstance.GetComponent<CHUDControl>();

        // FindWithTag needs an active object with this tag. Anchoring its widget to this object
        // keeps the press area aligned with the screen.
        InputCollider = GameObject.FindWithTag("InputCollider");
        UIWidget widget = InputCollider.GetComponent<UIWidget>();
        UIEventTrigger trigger = InputCollider.GetComponent<UIEventTrigger>();
        trigger.onPress.Add(new EventDelegate(vInput));
        widget.SetAnchor(gameObject);

        // Replaces any inspector value with the animation held by the HUD singleton.
        LaunchingAnimation = CHUDControl.Instance.LaunchingAnimation;

        State = EState.PreGame;

        EMissileType eMissile = CGlobals.Profile.eEquippedMissile;
        if(MissileOverride != EMissileType.Nil)
        {
            eMissile = MissileOverride;
        }

        // Only an index equal to the chosen missile is used. If none matches, m_Dictator and
        // rSpeedMultiplier stay unset.
        for(int i = 0; i < (int)EMissileType.Max; i++)
        {
            if(i == (int)eMissile)
            {
                m_Dictator = Dictators[i];                                
                m_Dictator.vSetActive();
                rSpeedMultiplier = m_Dictator.Speed;
                break;
            }
        }
    }

    private void Start()
    {
        vReset();
    }

    private void Update()
    {	
        if(State == EState.Launching)
        {
            // When the countdown tween reaches zero, the label switches to the localized go text
            // and the number tweener is stopped so it cannot overwrite that text.
            if(CHUDControl.Instance.CountdownLabel.text == "( 0 )")
            {
                CHUDControl.Instance.LabelNumTweener.enabled = false;
                CHUDControl.Instance.CountdownLabel.text = "( " + Localization.Get("ui_go") + " )";
            }

            // The launch ends only after both the LaunchingVO clip started in vChangeState and the
            // animation have finished.
            if(!_audio.isPlaying && !LaunchingAnimation.isPlaying)
            {
                LaunchingAnimation.GetComponent<UI2DSprite>().sprite2D = null;
                vChangeState(EState.Gameplay);
            }
        }
        else 
        {
            // Once the timer crosses zero, the width returns to normal. A BasketBall effect also
            // plays its end sound and is switched off, and the active consumable is cleared in
            // every case. For example, an rValue of 5 gives roughly five seconds of play.
            if(rWidthTimer > 0f)
            {
                rWidthTimer -= Time.smoothDeltaTime;
                if(rWidthTimer <= 0f)
                {
                    rWidthMultiplier = 1f;
					switch(eConsumableActive)
					{
					case EConsumable.BasketBall:
						NGUITools.PlaySound(EndBasketBallSFX);
                		m_Dictator.vBasketBall(false);
						break;
					}
                	eConsumableActive = EConsumable.Nil;
                }
            }
			
            if(m_fMoveEnvironment)
            {            
                m_Dictator.vUpdate(Time.smoothDeltaTime);
                // Distance grows at DistancePerSecond regardless of rSpeedMultiplier, while
                // environment and obstacle motion are scaled by it.
                CGlobals.InterimData.rDistance += Time.smoothDeltaTime * DistancePerSecond;
                EnvironmentManager.vUpdate(Time.smoothDeltaTime * rSpeedMultiplier);
                if(m_fSpawnObstacles)
                {
                    ObstacleManager.vUpdate(Time.smoothDeltaTime * rSpeedMultiplier);
                }
            }
        }
    }

    private void OnDestroy()
    {
        // Restores the full music volume, which vReset and PostGame lower to 0.2.
        CMusicBox.vSetVolume(1f, 1f);
    }

    /// <summary>
    /// Clears the per-round static effects, resets the three subsystems and returns to PreGame. It
    /// also runs from Start.
    /// </summary>
    public void vReset()
    {
        CMusicBox.vSetVolume(0.2f, 1f);

        eConsumableActive = EConsumable.Nil;
        rSpeedMultiplier = m_Dictator.Speed;
        rWidthMultiplier = 1;
        rWidthTimer = 0;
        nInvulnerability = 0;

        m_Dictator.vReset();
        ObstacleManager.vReset();
        EnvironmentManager.vReset();
        vChangeState(EState.PreGame);
    }

    public void vInput()
    {
        if(CShop.fVisible) return;
        // Input is ignored while the shop is visible and during the countdown, so the launch
        // cannot be restarted.
        if(State == EState.Launching) return;

        if (State != EState.Gameplay)
		{	
            vChangeState(EState.Launching);
		}
        else
        {
            NGUITools.PlaySound(BoostSFX);
            m_Dictator.vUp();
        }
    }

    /// <summary>
    /// Money is the score times the round multiplier; for example, 10 points at a multiplier of 1.5
    /// adds 15. The obstacle count changes only when the flag is true.
    /// </summary>
    public void vScore(int p_unScore, bool p_fWasObstacle = true)
    {
        if(p_fWasObstacle)
        {
        	CGlobals.InterimData.unObstacles  += 1;
        }
        CGlobals.InterimData.unScore += p_unScore;
        CGlobals.InterimData.rMoneyEarned += p_unScore * CGlobals.InterimData.rMultiplier;
        NGUITools.PlaySound(ScoreSFX);
    }


    public void vDictatorHit()
    {
        // Hits after death are ignored, so repeated collisions in PostGame do nothing.
        if(State != EState.PostGame)
        {
            if(nInvulnerability > 0)
            {
                nInvulnerability--;
				// The end sound plays on every absorbed hit, not just the last one.
				switch(eConsumableActive)
				{
				case EConsumable.Cognac:
					NGUITools.PlaySound(EndCognacSFX);
					break;
				case EConsumable.DoubleRainbow:
					NGUITools.PlaySound(EndDoubleRainbowSFX);
					break;
				}

                // At zero, both the rainbow tween and the cognac visuals are turned off, whichever
                // consumable was active. For example, an rValue of 3 absorbs three hits, and the
                // fourth hit kills the dictator.
                if(nInvulnerability <= 0)
                {
                    DoubleRainbowTweener.PlayReverse();
					m_Dictator.vCognac(false);
                    eConsumableActive = EConsumable.Nil;
                }
            }
            else 
            {
                m_Dictator.vDeath();
                vChangeState(EState.PostGame);
                CMusicBox.vSetVolume(0.2f, 1f);
                _audio.clip = CrashSFX;
                _audio.Play();
            }
        }
    }

    public void vUseConsumable(EConsumable p_eConsumable)
    {
        // Consumables can be used only before play starts.
        if(State != EState.PreGame && State != EState.Launching) return;

        // When none is owned, one is bought if coins allow and then spent at once, so the coin
        // total drops by the cost and the owned count ends unchanged. If coins are short, nothing
        // happens.
        if(!CGlobals.Profile.fConsumableHas(p_eConsumable))
        {
            int nCost = CConsumableDataManager.msr_aConsumableDatas[(int)p_eConsumable].unCost;

            if(nCost <= CGlobals.Profile.unCoins)
            {                
                CGlobals.Profile.unCoins -= nCost;
                CGlobals.Profile.vIncrementConsumable(p_eConsumable, 1);
            }
            else
            {
                return;
            }
        }
        CGlobals.Profile.vIncrementConsumable(p_eConsumable, -1);

        // The enum order acts as a priority ranking among the consumables.
        if(p_eConsumable >= eConsumableActive)
        {
            eConsumableActive = p_eConsumable;
        }

		// Records the last used power-up for the PostGame recap.
		m_dictAnalytics["Powerup ID"] = p_eConsumable.ToString();
		Dictionary<string, string> dictAnalyticsParam = new Dictionary<string, string>();
		dictAnalyticsParam.Add("Item ID", p_eConsumable.ToString());        
		FlurryCombo.vLogEvent("menu_game_useitem", dictAnalyticsParam);

        switch(p_eConsumable)
        {
            case EConsumable.Cognac:

                CGlobals.Profile.vUnlockAchievement(EAchievement.UseCognac);
                CGlobals.Profile.vIncrementAchievement(EAchievement.UseCognac1708, 1);

                // rValue is truncated to a whole number of hits.
                nInvulnerability = (int)CConsumableDataManager.msr_aConsumableDatas[(int)EConsumable.Cognac].rValue;
                m_Dictator.vCognac(true);
                break;
            case EConsumable.DoubleRainbow:
                CGlobals.Profile.vUnlockAchievement(EAchievement.UseDoubleRainbow);
                
                nInvulnerability = (int)CConsumableDataManager.msr_aConsumableDatas[(int)EConsumable.DoubleRainbow].rValue;
                DoubleRainbowTweener.PlayForward();
                break;
            case EConsumable.BasketBall:
                CGlobals.Profile.vUnlockAchievement(EAchievement.UseBasketBall);

                // Widens by a quarter for rValue seconds, and Update undoes it when the timer runs
                // out.
                rWidthMultiplier = 1.25f;
                rWidthTimer = CConsumableDataManager.msr_aConsumableDatas[(int)EConsumable.BasketBall].rValue;

                m_Dictator.vBasketBall(true);
                break;
        }
    }

    /// <summary>
    /// Runs only entry actions for the target state, with no check of the current state and no exit
    /// actions.
    /// </summary>
    private void vChangeState(EState p_eState)
    {
        switch(p_eState)
        {
            case EState.PreGame:			
				m_dictAnalytics = new Dictionary<string, string>();
				m_dictAnalytics.Add("Rocket Type", CGlobals.Profile.eEquippedMissile.ToString());
				m_dictAnalytics.Add("Powerup ID", "-");
				
				_audio.Stop();
                // Freezing the body as kinematic keeps the dictator still until Gameplay
                // re-enables physics.
                m_Dictator._rigidbody.velocity = new Vector2(0f, 0f);
                m_Dictator._rigidbody.isKinematic = true;
                m_fMoveEnvironment = false;
                m_fSpawnObstacles = false;
                InputCollider.SetActive(true);
                HUD.vOpenPreGame();
                CHUDControl.Instance.CountdownLabel.text = string.Empty;

                break;
            case EState.Launching:

                // The daily-play check runs on each launch, not once per session.
                vCheckLastPlay();
                m_Dictator.vLaunch();
                LaunchingAnimation.Play();
                
                CHUDControl.Instance.LabelNumTweener.enabled = true;
                CHUDControl.Instance.LabelNumTweener.ResetToBeginning();
                CHUDControl.Instance.LabelNumTweener.PlayForward();

				_audio.clip = LaunchingVO;
				_audio.Play();
                
                FlurryCombo.vLogEvent("menu_start_launch");
                if(CHUDControl.fRecordSession)
                {
                	Debug.Log("EVERYPLAY -> Start Recording");
                	Everyplay.StartRecording();
                }
                
                break;
            case EState.Gameplay:
                LaunchingAnimation.ResetToBeginning();

                CMusicBox.vSetVolume(1f, 1f);

                m_Dictator._rigidbody.isKinematic = false;
                m_fMoveEnvironment = true;
                m_fSpawnObstacles = true;

                // Launch achievements count only in Classic mode.
                if(CGlobals.InterimData.eGameMode == EGameMode.Classic)
                {
                    CGlobals.Profile.vIncrementAchievement(EAchievement.Launch10, 1);
                    CGlobals.Profile.vIncrementAchievement(EAchievement.Launch100, 1);
                    CGlobals.Profile.vIncrementAchievement(EAchievement.Launch500, 1);
                    CGlobals.Profile.vIncrementAchievement(EAchievement.Launch1000, 1);
                }                

                HUD.vOpenHUD();
                break;
            case EState.PostGame:

                Debug.Log("Post game");
                m_Dictator._rigidbody.velocity = new Vector2(0, 0);
                m_Dictator._rigidbody.isKinematic = true;
                m_fMoveEnvironment = false;
                m_fSpawnObstacles = false;
                InputCollider.SetActive(false);
                HUD.vOpenResults();
				
				// Lifetime and wallet figures are the profile's stored totals plus this round's
				// values.
				m_dictAnalytics.Add("Distance", CGlobals.InterimData.rDistance.ToString());
				m_dictAnalytics.Add("Total Lifetime Distance", (CGlobals.Profile.rAllTimeDistance + CGlobals.InterimData.rDistance).ToString());
				m_dictAnalytics.Add("Score", CGlobals.InterimData.unScore.ToString());
				m_dictAnalytics.Add("Total Lifetime Score", (CGlobals.Profile.unAllTimeScore + CGlobals.InterimData.unScore).ToString());
				m_dictAnalytics.Add("Coins Earned", CGlobals.InterimData.rMoneyEarned.ToString());
				m_dictAnalytics.Add("Wallet Size", (CGlobals.Profile.unCoins + CGlobals.InterimData.rMoneyEarned).ToString());
				
				FlurryCombo.vLogEvent("gameplay_recap", m_dictAnalytics);
				
                break;
        }

        State = p_eState;
    }

    /// <summary>
    /// Compares calendar dates. A replay on the same day changes nothing and leaves the stored date
    /// as it is. A gap of 1.5 days or less, measured from today's midnight, advances the weekly and
    /// monthly streaks, and a longer gap resets them. For example, a stored date of yesterday's
    /// midnight gives 1.0 and increments, while two days ago gives 2.0 and resets.
    /// </summary>
    void vCheckLastPlay()
    {
        DateTime dtLast = CGlobals.Profile.dtLastPlay;
        DateTime dtNow = DateTime.Now;
        //  only care about DATE, ex: we don't want 1/2/14 to be different from 1/2/14 12:00 PM
        DateTime dtToday = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);

        if(dtLast.Day == dtToday.Day && dtLast.Month == dtToday.Month && dtLast.Year == dtToday.Year)//User is playing back to back on same day
        {
            Debug.Log( "- PlayDaily Achievement Test: Replay" );
        }
        else                                                //User played on a different overall day
        {
            //  Test too many days, 1.5 is buffer for 1
            if( (dtToday - dtLast).TotalDays > 1.5 )
            {
                Debug.Log( "- PlayDaily Achievement Test: Too Long Wait" );
                // Storing midnight keeps later gaps in whole days.
                CGlobals.Profile.dtLastPlay = dtToday;

                CGlobals.Profile.vResetAchievement(EAchievement.DailyPlayWeek);
                CGlobals.Profile.vResetAchievement(EAchievement.DailyPlayMonth);
            }
            else
            {
                Debug.Log( "- PlayDaily Achievement Test: Incrementing Progress" );
                CGlobals.Profile.dtLastPlay = dtToday;

                CGlobals.Profile.vIncrementAchievement(EAchievement.DailyPlayWeek, 1);
                CGlobals.Profile.vIncrementAchievement(EAchievement.DailyPlayMonth, 1);
            }
        }
    }
}
