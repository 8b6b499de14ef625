/*
 * Twitter popup that shows either a connection-settings panel or a tweet composer, switching by
 * fading one widget in and the other out. The static openers instantiate the prefab from resources
 * and call vInitialize. A null or empty tweet opens settings, and a tweet still falls back to
 * settings while not logged in. Login events, subscribed in Start and removed in OnDestroy,
 * refresh the panel the popup was opened for. Login, posting and errors are also logged as
 * analytics events.
 */
using UnityEngine;

public class CPopupTwitter : CPopup
{
    private const string RESOURCE_NAME = "Popup/Twitter";
    private const string OBJECT_NAME = "+ T: ";

    public UIWidget WidgetSettings;
    public UILabel SettingsHeaderLabel;
    public UILabel SettingsBodyLabel;
    public UIButton ButtonConnect;

    public UIWidget WidgetPost;
    public UILabel PostLengthLabel;
    public UIInput InputPost;
    public UIButton ButtonPost;

    private string         m_strTweet  = string.Empty;
    private bool        m_fSettings = false;

    public static void vOpenSettings()
    {
        GameObject t_Object = (GameObject)Instantiate(Resources.Load<GameObject>(RESOURCE_NAME), Vector3.zero, Quaternion.identity);
        CPopupTwitter t_PopupTwitter = t_Object.GetComponent<CPopupTwitter>();

        t_Object.name = OBJECT_NAME;
        // Passing null makes vInitialize choose settings mode.
        t_PopupTwitter.vInitialize(null);
    }

    public static void vOpenTweet(string p_strTweet)
    {
        GameObject t_Object = (GameObject)Instantiate(Resources.Load<GameObject>(RESOURCE_NAME), Vector3.zero, Quaternion.identity);
        CPopupTwitter t_PopupTwitter = t_Object.GetComponent<CPopupTwitter>();

        t_Object.name = OBJECT_NAME;
        t_PopupTwitter.vInitialize(p_strTweet);
    }

    void Start()
    {
        // Start runs after the opener's vInitialize call, so the popup is already set up when
        // these handlers are attached.
        TwitterManager.loginSucceededEvent += vOnLoginSuccess;
        TwitterManager.loginFailedEvent    += vOnLoginFailure;
    }

    void OnDestroy()
    {
        TwitterManager.loginSucceededEvent -= vOnLoginSuccess;
        TwitterManager.loginFailedEvent    -= vOnLoginFailure;
    }

    public void vInitialize(string p_strTweet)
    {
        vInitialize(null, null, true, null);

        // Remembering the mode lets a later login success return to the panel the popup was opened
        // for.
        m_fSettings = string.IsNullOrEmpty(p_strTweet);
        m_strTweet = p_strTweet;

        if (m_fSettings || !TwitterCombo.isLoggedIn())
        {
            vSetupSettings();
        }
        else
        {
            vSetupTweet();
        }
    }

    private void vSetupSettings()
    {
        WidgetSettings.alpha = 1.0f;
        WidgetPost.alpha = 0.0f;

        if (TwitterCombo.isLoggedIn())
        {
            SettingsHeaderLabel.text = "Connected";
            SettingsBodyLabel.text = "Logged in as " + TwitterCombo.loggedInUsername();
        }
        else
        {
            SettingsHeaderLabel.text = "Not Connected";
            SettingsBodyLabel.text = "Press connect to login to Twitter.";
        }
    }

    private void vSetupTweet()
    {
        WidgetSettings.alpha = 0.0f;
        WidgetPost.alpha = 1.0f;

        // Prefills the input with the stored tweet, so the text survives a detour through the
        // settings panel during login.
        InputPost.value = m_strTweet;
    }

    public void vOnLoginPressed()
    {
        if (TwitterCombo.isLoggedIn())
        {
            TwitterCombo.logout();
            // Refreshes the labels to match the login state after logging out.
            vSetupSettings();
        }
        else
        {
            // These labels stay until a login event handler replaces them.
            SettingsHeaderLabel.text = "Contacting Twitter";
            SettingsBodyLabel.text = "Attempting to connect to Twitter for authentication.";

            TwitterCombo.showLoginDialog();
            FlurryCombo.vLogEvent("menu_twitter_login");
        }
    }

    public void vOnTweetPressed()
    {
        // Posts the current input text, which may have been edited from the prefilled tweet.
        TwitterCombo.postStatusUpdate(InputPost.value);

        CGlobals.Profile.vUnlockAchievement(EAchievement.PostTwitter);
        FlurryCombo.vLogEvent("menu_twitter_post");
        FlurryCombo.vLogEvent("social_twitter_posted");

        vCancel();
    }

    public void vOnTweetChanged()
    {
        // For example, 150 characters shows "150 of 140" in red with posting disabled, while
        // exactly 140 stays black and enabled.
        int t_nCount = UIInput.current.value.Length;
        PostLengthLabel.text = t_nCount + " of 140";
        PostLengthLabel.color = (t_nCount > 140) ? Color.red : Color.black;
        ButtonPost.isEnabled = (t_nCount <= 140);
    }

    private void vOnLoginSuccess(string p_strUsername)
    {
        CGlobals.Profile.vUnlockAchievement(EAchievement.ConnectTwitter);

        // In settings mode the panel refreshes to "Connected"; otherwise the composer opens with
        // the stored tweet.
        if (m_fSettings)
        {
            vSetupSettings();
        }
        else
        {
            vSetupTweet();
        }

        FlurryCombo.vLogEvent("social_twitter_loggedin");
    }

     private void vOnLoginFailure(string p_strError)
     {
        SettingsHeaderLabel.text = "Login Error";
        SettingsBodyLabel.text = p_strError;

        vSetupSettings();

        FlurryCombo.vLogError("Twitter Error", "vOnLoginFailure: " + p_strError, "CPopupTwitter.cs");
    }
}
