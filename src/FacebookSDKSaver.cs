/*
 * Initialises the Facebook SDK or logs an app activation, keeps this object across scene loads,
 * and stops game time while the SDK's interface hides the game.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookSDKSaver : MonoBehaviour
{

    void Awake()
    {
        DontDestroyOnLoad(this);

        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
