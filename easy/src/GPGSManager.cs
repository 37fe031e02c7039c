/*
 * A single manager for Google Play Games sign-in. The Instance getter creates it on first use on a
 * GameObject that persists across scene loads. LogIn activates the Play Games platform as Unity's
 * Social.Active and authenticates, and its callback records the result in SignedIn. LogOut, the
 * achievements UI and the user name all go through Social.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;



public class GPGSManager : MonoBehaviour {

    static GPGSManager sInstance = null;
    /// <summary>
    /// sInstance is only set here, so the first access builds "_GPGSManager", and every later
    /// access returns that same component.
    /// </summary>
    public static GPGSManager Instance
    {
        get
        {

            if (sInstance == null)
            {
                
                GameObject go = new GameObject("_GPGSManager");
                sInstance = go.AddComponent<GPGSManager>();
                
            }

            return sInstance;
        }
    }
    
    Action<bool> mAuthCallback = null;

    bool SignedIn;

    void Awake()
    {

        // Keeps the manager and its SignedIn state alive when scenes change.
        DontDestroyOnLoad(gameObject);
    }
    public void LogIn()
    {
        mAuthCallback = (bool success) =>
        {

            if (success)
            {
                SignedIn = true;
            }
            else
            {
                SignedIn = false;
            }
        };

        // Activating first makes Social.Active the Play Games platform. LogOut depends on that
        // when it casts Social.Active.
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.DebugLogEnabled = true;

      
        // The result arrives later through mAuthCallback, so SignedIn is only updated after
        // authentication finishes.
        PlayGamesPlatform.Instance.Authenticate(mAuthCallback, false);
       
        
    }

    public void LogOut()
    {
        if(Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
            SignedIn = false;

        }
    }

    public void Showachevement()
    {
        Social.ShowAchievementsUI();

    }

    /// <summary>
    /// Returns the signed-in player's name, or null when no user is authenticated.
    /// </summary>
    public string GetNameGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }
        else
        {
            return null;
        }
        
       
    }

}
