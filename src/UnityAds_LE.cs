/*
 * Shows Unity ads and turns their results into in-game rewards. Awake keeps the object alive
 * across scenes, picks a game id by platform, initializes the ad service and registers one result
 * callback shared by both show methods. Code elsewhere sets one of the four action flags and then
 * calls ShowAds or ShowRewardedAds; when the ad ends, the callback consumes the flags and, on
 * Finished or Skipped, calls the matching action on the MissionPlayManager_LE object, while on
 * Failed it only clears them.
 */
using UnityEngine;

using UnityEngine.Advertisements;


public class UnityAds_LE : MonoBehaviour
{
    private string mstrAdsID;
    private ShowOptions _ShowOpt = new ShowOptions();

    // 4종 액션
    public bool action_ChargingAmmo;
    public bool action_ExtendingGun;
    public bool action_CallAAGun;
    public bool action_Reinforcements;

    void Awake()
    {
        // Kept across scene loads so the registered callback and the action flags survive mission
        // changes.
        DontDestroyOnLoad(gameObject);

        if (Application.platform == RuntimePlatform.Android)
        {
            mstrAdsID = "YOUR_ANDROID_GAME_ID";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mstrAdsID = "YOUR_IOS_GAME_ID";
        }
        else
        {
            // Any platform other than iOS falls back to the Android game id.
            mstrAdsID = "YOUR_ANDROID_GAME_ID";
        }
        // The second argument turns test mode off.
        Advertisement.Initialize(mstrAdsID, false);
        // Both show methods pass these options, so every ad result reaches
        // OnAdsShowResultCallBack.
        _ShowOpt.resultCallback = OnAdsShowResultCallBack; // 광고의 결과 이벤트메서드 등록
    }

    /// <summary>
    /// Finished and Skipped are handled identically and grant the reward. If several flags are set
    /// at once, each fires in this fixed order.
    /// </summary>
    void OnAdsShowResultCallBack(ShowResult result)
    {
        if (result == ShowResult.Finished)  // 광고가 종료되었을 때
        {
            if (action_ChargingAmmo)
            {
                // Cleared before the action runs so a later ad result cannot grant it again.
                action_ChargingAmmo = false;

                // The manager is looked up by object name on every call, so an object with exactly
                // that name must exist in the current scene.
                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_ChargingAmmo();
            }
            if (action_ExtendingGun)
            {
                action_ExtendingGun = false;

                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_ExtendingGun();
                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().hide_ExtendingGun = true;
            }
            if (action_CallAAGun)
            {
                action_CallAAGun = false;

                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_CallAAGun();
            }
            if (action_Reinforcements)
            {
                action_Reinforcements = false;

                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_Reinforcements();
                // Each granted reinforcement raises count_Reinforcements on the manager by one.
                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().count_Reinforcements += 1;
            }
        }
        else if (result == ShowResult.Skipped)   // 광고가 건너뛰기 버튼을 눌러서 종료되었을때
        {
            if (action_ChargingAmmo)
            {
                action_ChargingAmmo = false;

                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_ChargingAmmo();
            }
            if (action_ExtendingGun)
            {
                action_ExtendingGun = false;

                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_ExtendingGun();
                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().hide_ExtendingGun = true;
            }
            if (action_CallAAGun)
            {
                action_CallAAGun = false;

                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_CallAAGun();
            }
            if (action_Reinforcements)
            {
                action_Reinforcements = false;

                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().Action_Reinforcements();
                GameObject.Find("MissionPlayManager_LE").GetComponent<MissionPlayManager_LE>().count_Reinforcements += 1;
            }
        }
        else if (result == ShowResult.Failed)    // 광고가 제대로 출력되지 않을 때
        {
            // A failed ad runs no action; the flags are only reset so a later ad result does not
            // grant them.
            if (action_ChargingAmmo)
            {
                action_ChargingAmmo = false;
            }
            if (action_ExtendingGun)
            {
                action_ExtendingGun = false;
            }
            if (action_CallAAGun)
            {
                action_CallAAGun = false;
            }
            if (action_Reinforcements)
            {
                action_Reinforcements = false;
            }
        }
    }

    public void ShowAds()
    {
        // Shows an ad with no placement id, using the shared result options.
        Advertisement.Show(null, _ShowOpt);
    }
    public void ShowRewardedAds()
    {
        // Shows the "rewardedVideo" placement; its result reaches the same callback.
        Advertisement.Show("rewardedVideo", _ShowOpt);
    }
}
