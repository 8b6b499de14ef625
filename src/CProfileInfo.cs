/*
 * Keeps the player's saved progress in the JSON object m_JSON inherited from CJSONBase: scalar
 * properties read and write its fields directly, while achievements, missile inventory and
 * consumables live in three nested objects that are cached on first use and written back into
 * m_JSON after each change. Integer and float getters clamp stored negatives to zero. Achievement,
 * missile and consumable entries are keyed by the enum's integer value as a string. ToJSON
 * refreshes the nested objects in m_JSON before the base class builds the result.
 */
using UnityEngine;

/// <summary>
/// A user's progress in the game, stored client-side
/// </summary>
public class CProfileInfo : CJSONBase
{
    /////////////////
    // Member Data //
    /////////////////

    private JSONObject  m_Achievements;
    /// <summary>
    /// Maps a missile type number to a stock count, where -1 marks a permanent unlock instead of a
    /// count.
    /// </summary>
    private JSONObject  m_Missiles;
    /// <summary>
    /// Maps a consumable number to a count; a missing entry counts as 1.
    /// </summary>
    private JSONObject  m_Consumables;

    //////////////////
    // Constructors //
    //////////////////

    public CProfileInfo( )
    {
    }

    /// <summary>
    /// Construction is left to the base class; the three nested caches start null and are filled
    /// from m_JSON on first access.
    /// </summary>
    public CProfileInfo( CProfileInfo p_Other )
        : base( p_Other )
    {
    }

    public CProfileInfo( JSONObject p_JSON )
        : base( p_JSON )
    {
    }

    /////////////
    // Methods //
    /////////////

    public override JSONObject ToJSON( )
    {
        // Each ?? fills the cache from m_JSON on first use and then puts the object back, so all
        // three keys exist in the output even if never touched.
        m_JSON.SetField( "achievements", m_Achievements ?? ( m_Achievements = m_JSON.Get( "achievements", new JSONObject( ) ) ) );
        m_JSON.SetField( "inventory", m_Missiles ?? ( m_Missiles = m_JSON.Get( "inventory", new JSONObject( ) ) ) );
        m_JSON.SetField( "consumables", m_Consumables ?? ( m_Consumables = m_JSON.Get( "consumables", new JSONObject( ) ) ) );

        return base.ToJSON( );
    }

    ////////////////
    // Properties //
    ////////////////

    /// <summary>
    /// The date of the player's last play session
    /// </summary>
    public System.DateTime dtLastPlay
    {
        get
        {
            // Stored as an object with separate d, m and y numbers; any missing part falls back to
            // the default given in its Get call.
            JSONObject lastplay = m_JSON.Get( "lastplay", new JSONObject( JSONObject.Type.OBJECT ) );
            return new System.DateTime( lastplay.Get( "y", 2015 ), lastplay.Get( "m", 1 ), lastplay.Get( "d", 1 ) );
        }
        set
        {
            // The setter replaces the whole object and keeps only the calendar date, so any time
            // of day in value is dropped.
            JSONObject lastplay = new JSONObject( JSONObject.Type.OBJECT );
            lastplay.SetField( "d", value.Day );
            lastplay.SetField( "m", value.Month );
            lastplay.SetField( "y", value.Year );
            m_JSON.SetField( "lastplay", lastplay );
        }
    }

    /// <summary>
    /// The currently equipped missile
    /// </summary>
    public EMissileType eEquippedMissile
    {
        get
        {
            // Written as the enum member's name via ToString; Taepodong3 is the fallback handed to
            // GetEnum.
            return m_JSON.GetEnum<EMissileType>( "equippedmissile", EMissileType.Taepodong3 );
        }
        set
        {
            m_JSON.SetField( "equippedmissile", value.ToString( ) );
        }
    }

    /// <summary>
    /// This user's total sum of in-game currency
    /// </summary>
    public int unCoins
    {
        get
        {
            // A stored negative reads as 0, as in the other number getters below.
            return Mathf.Max( m_JSON.Get( "coins", 0 ), 0 );
        }
        set
        {
            m_JSON.SetField( "coins", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// Whether or not the coin doubler is active
    /// </summary>
    public bool fCoinDoubler
    {
        get
        {
            return m_JSON.Get( "coindoubler", false );
        }
        set
        {
            m_JSON.SetField( "coindoubler", value );
        }
    }

    /// <summary>
    /// Whether or not ads should be removed
    /// </summary>
    public bool fRemoveAds
    {
        get
        {
            return m_JSON.Get( "removeads", false );
        }
        set
        {
            m_JSON.SetField( "removeads", value );
        }
    }

    /// <summary>
    /// The total number of purchases a user has made
    /// </summary>
    public int nPurchasesMade
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "purchasesmade", 0 ), 0 );
        }
        set
        {
            m_JSON.SetField( "purchasesmade", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// The user's highest score
    /// </summary>
    public int unHighScore
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "highscore", 0 ), 0 );
        }
        set
        {
            m_JSON.SetField( "highscore", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// The user's highest distance
    /// </summary>
    public float rHighDistance
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "highdistance", 0f ), 0f );
        }
        set
        {
            m_JSON.SetField( "highdistance", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// The user's all-time total score
    /// </summary>
    public int unAllTimeScore
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "totalscore", 0 ), 0 );
        }
        set
        {
            m_JSON.SetField( "totalscore", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// The user's all-time total distance
    /// </summary>
    public float rAllTimeDistance
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "totaldistance", 0f ), 0f );
        }
        set
        {
            m_JSON.SetField( "totaldistance", Mathf.Max( value ) );
        }
    }
    /// <summary>
    /// The user's highest score
    /// </summary>
    public int unHighScoreUnicorn
    {
        get
        {
            // The _u suffix keeps the Unicorn records under their own keys, apart from the regular
            // ones.
            return Mathf.Max( m_JSON.Get( "highscore_u", 0 ), 0 );
        }
        set
        {
            m_JSON.SetField( "highscore_u", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// The user's highest distance
    /// </summary>
    public float rHighDistanceUnicorn
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "highdistance_u", 0f ), 0f );
        }
        set
        {
            m_JSON.SetField( "highdistance_u", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// The user's all-time total score
    /// </summary>
    public float unAllTimeScoreUnicorn
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "totalscore_u", 0 ), 0 );
        }
        set
        {
            m_JSON.SetField( "totalscore_u", Mathf.Max( value ) );
        }
    }

    /// <summary>
    /// The user's all-time total distance
    /// </summary>
    public float rAllTimeDistanceUnicorn
    {
        get
        {
            return Mathf.Max( m_JSON.Get( "totaldistance_u", 0f ), 0f );
        }
        set
        {
            m_JSON.SetField( "totaldistance_u", Mathf.Max( value ) );
        }
    }

    /////////
    // API //
    /////////

    public void vIncrementAchievement( EAchievement p_eAchievement, float p_rProgress )
    {
        // Zero or negative progress and an already unlocked achievement change nothing, so
        // progress stops growing at unlock and the reward is not granted again.
        if( p_rProgress <= 0f || fAchievementUnlocked( p_eAchievement ) )
            return;

        // The data table is indexed by the enum's integer value, so each EAchievement value needs
        // an entry in msr_aAchievementDatas.
        CAchievementData data = CAchievementDataManager.msr_aAchievementDatas[(int)p_eAchievement];

        float rOldProgress = rAchievementProgress( p_eAchievement );
        float rNewProgress = rOldProgress + p_rProgress;

        (m_Achievements ?? ( m_Achievements = m_JSON.Get( "achievements", new JSONObject( ) ) ))
            .SetField( ( (int)p_eAchievement ).ToString( ), rNewProgress );

        // Writing the nested object back stores it in m_JSON even when m_JSON had no achievements
        // field before.
        m_JSON.SetField( "achievements", m_Achievements );

        // Only the call that crosses the threshold fires: with rMaxValue 10 and stored progress 8,
        // adding 3 gives 11, so 8 < 10 <= 11 logs the unlock, records the analytics event, redeems
        // the reward and reports to Play Games.
        if( rOldProgress < data.rMaxValue && data.rMaxValue <= rNewProgress )
        {
            UnityEngine.Debug.Log( "CDataStructures.vIncrementAchievement( ) -> Achievement unlocked: " + p_eAchievement );
            FlurryCombo.vLogEvent( "achievement_earned", ( new System.Collections.Generic.Dictionary<string, string>( ) { { "Achievement ID", p_eAchievement.ToString( ) } } ) );
            data.vRedeemReward( );

            // When not signed in, the local unlock still stands and Play Games is not told.
            if( PlayGameServices.isSignedIn( ) )
                PlayGameServices.unlockAchievement( data.strKey, immediate: true );
        }
    }

    public void vUnlockAchievement( EAchievement p_eAchievement )
    {
        if( fAchievementUnlocked( p_eAchievement ) )
            return;

        CAchievementData data = CAchievementDataManager.msr_aAchievementDatas[(int)p_eAchievement];

        float rOldProgress = rAchievementProgress( p_eAchievement );
        // Progress jumps straight to the maximum, so the crossing test below always holds for an
        // achievement still locked.
        float rNewProgress = data.rMaxValue;

        (m_Achievements ?? ( m_Achievements = m_JSON.Get( "achievements", new JSONObject( ) ) ))
            .SetField( ( (int)p_eAchievement ).ToString( ), rNewProgress );

        m_JSON.SetField( "achievements", m_Achievements );

        if( rOldProgress < data.rMaxValue && data.rMaxValue <= rNewProgress )
        {
            UnityEngine.Debug.Log( "CDataStructures.vUnlockAchievement( ) -> Achievement unlocked: " + p_eAchievement );
            FlurryCombo.vLogEvent( "achievement_earned", ( new System.Collections.Generic.Dictionary<string, string>( ) { { "Achievement ID", p_eAchievement.ToString( ) } } ) );
            data.vRedeemReward( );

            if( PlayGameServices.isSignedIn( ) )
                PlayGameServices.unlockAchievement( data.strKey, immediate: true );
        }
    }

    public void vResetAchievement( EAchievement p_eAchievement )
    {
        // Only locked achievements are reset; an unlocked one keeps its stored progress.
        if( fAchievementUnlocked( p_eAchievement ) )
            return;

        (m_Achievements ?? ( m_Achievements = m_JSON.Get( "achievements", new JSONObject( ) ) ))
            .SetField( ( (int)p_eAchievement ).ToString( ), 0f );

        m_JSON.SetField( "achievements", m_Achievements );
    }

    public bool fAchievementUnlocked( EAchievement p_eAchievement )
    {
        return rAchievementProgress( p_eAchievement ) >= CAchievementDataManager.msr_aAchievementDatas[(int)p_eAchievement].rMaxValue;
    }

    public float rAchievementProgress( EAchievement p_eAchievement )
    {
        // A missing or negative stored value gives 0.
        return Mathf.Max(
            ( m_Achievements ?? ( m_Achievements = m_JSON.Get( "achievements", new JSONObject( ) ) ) )
                .Get( ( (int)p_eAchievement ).ToString( ), 0f ),
            0f );
    }

    public void vIncrementMissiles( EMissileType p_eMissile, int p_nAmount )
    {
        // An unlocked missile stays at -1, so adding to it cannot turn the unlock back into a
        // plain count.
        if( nMissileCount( p_eMissile ) == -1 )
            return;

        int nOldMissileAmount = nMissileCount( p_eMissile );
        int nNewMissileAmount = nOldMissileAmount + p_nAmount;
        
        (m_Missiles ?? ( m_Missiles = m_JSON.Get( "inventory", new JSONObject( ) ) ))
            .SetField( ( (int)p_eMissile ).ToString( ), nNewMissileAmount );

        m_JSON.SetField( "inventory", m_Missiles );
    }

    /// <summary>
    /// Overwrites any stock with -1, replacing counted missiles with a permanent unlock.
    /// </summary>
    public void vUnlockMissile( EMissileType p_eMissile )
    {
        (m_Missiles ?? ( m_Missiles = m_JSON.Get( "inventory", new JSONObject( ) ) ))
            .SetField( ( (int)p_eMissile ).ToString( ), -1 );

        m_JSON.SetField( "inventory", m_Missiles );
    }

    public bool fMissileUnlocked( EMissileType p_eMissile )
    {
        return nMissileCount( p_eMissile ) == -1;
    }

    public bool fMissileHas( EMissileType p_eMissile )
    {
        // True for an unlocked missile or one with stock left.
        return fMissileUnlocked( p_eMissile ) || nMissileCount( p_eMissile ) > 0;
    }

    public int nMissileCount( EMissileType p_eMissile )
    {
        // A missing entry reads as -1 for the EMissileType value 0, so that missile starts
        // unlocked, and as 0 for every other type.
        return ( m_Missiles ?? ( m_Missiles = m_JSON.Get( "inventory", new JSONObject( ) ) ) )
            .Get( ( (int)p_eMissile ).ToString( ), ( p_eMissile == default( EMissileType ) ? -1 : 0 ) );
    }

    public void vIncrementConsumable( EConsumable p_eConsumable, int p_nAmount )
    {
        int nOldConsumableAmount = unConsumableCount( p_eConsumable );
        // A missing entry reads as 1, so a first increment of 2 stores 3; the sum is clamped at 0,
        // so taking 5 from 1 stores 0 rather than -4.
        int nNewConsumableAmount = Mathf.Max( nOldConsumableAmount + p_nAmount, 0 );

        (m_Consumables ?? ( m_Consumables = m_JSON.Get( "consumables", new JSONObject( ) ) ))
            .SetField( ( (int)p_eConsumable ).ToString( ), nNewConsumableAmount );

        m_JSON.SetField( "consumables", m_Consumables );
    }

    public bool fConsumableHas( EConsumable p_eConsumable )
    {
        return unConsumableCount( p_eConsumable ) > 0;
    }

    public int unConsumableCount( EConsumable p_eConsumable )
    {
        // The fallback of 1 means a consumable never recorded counts as owned once; stored
        // negatives read as 0.
        return Mathf.Max(
            ( m_Consumables ?? ( m_Consumables = m_JSON.Get( "consumables", new JSONObject( ) ) ) )
                .Get( ( (int)p_eConsumable ).ToString( ), 1 ),
            0 );
    }
}
