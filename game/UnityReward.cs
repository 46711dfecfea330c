/*
 * Shows rewarded video ads from Google Mobile Ads or Unity Ads and credits the player.
 * ShowRewarded alternates which network it tries first through the RewardAd_Status pref.
 * ShowGoldRewarded allows one gold ad until GoldRewarded returns to 0, which Start sets whenever
 * GameStarted is above 3. For Google ads, the rewarded and closed callbacks set flags that Update
 * turns into one AddReward message to CreditManager. For Unity ads, HandleShowResult adds to the
 * stored Money or Gold directly, and isGold records which kind the current ad pays.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityReward : MonoBehaviour {
  private RewardBasedVideoAd rewardBasedVideoAd;
  public GameObject creditManager;
  private bool isRewarded;
  public GameObject NoAds;


  public string RewardedID;


  /// <summary>
  /// Set by the Google closed callback; Update pays only when this and isRewarded are both set.
  /// </summary>
  private bool adClosed;
  public GameObject RewardReceived;
  private bool isGold;


  /// <summary>
  /// CreditManager is found by name and must exist for RewardPlayer and HandleShowResult to reach
  /// it; the first Google ad request is made here.
  /// </summary>
  void Start() {
    creditManager = GameObject.Find("CreditManager");

    rewardBasedVideoAd = RewardBasedVideoAd.Instance;


    Advertisement.Initialize("UNITY_ADS_GAME_ID", false);

    rewardBasedVideoAd.OnAdClosed += HandleOnAdClosed;
    rewardBasedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
    rewardBasedVideoAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
    rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
    rewardBasedVideoAd.OnAdOpening += HandleOnAdOpening;
    rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
    rewardBasedVideoAd.OnAdStarted += HandleOnAdStarted;

    LoadRewared();

    if (PlayerPrefs.GetInt("GameStarted") > 3) {
      PlayerPrefs.SetInt("GoldRewarded", 0);
    }
  }

  /// <summary>
  /// Called after every Google show, close and load failure, so a new ad is always being requested.
  /// </summary>
  public void LoadRewared() {
    AdRequest request = new AdRequest.Builder().Build();
    this.rewardBasedVideoAd.LoadAd(request, RewardedID);
  }

  public void RewardPlayer() {
    // isGold is passed to AddReward so CreditManager can tell a gold reward from a money reward.
    creditManager.SendMessage("AddReward", isGold);
  }

  public void ShowRewarded() {
    // Status 0 tries Google, then Unity; status 1 tries Unity, then Google; the status flips
    // afterwards even if NoAds was shown. With no stored status only Google is tried, NoAds is
    // never shown, and the status becomes 1.
    if (PlayerPrefs.HasKey("RewardAd_Status")) {
      if (PlayerPrefs.GetInt("RewardAd_Status") == 0) {
        if (this.rewardBasedVideoAd.IsLoaded()) {
          // Removing before adding leaves a single subscription however often this runs.
          rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
          rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
          isGold = false;
          this.rewardBasedVideoAd.Show();
          LoadRewared();
        } else if (Advertisement.IsReady()) {
          isGold = false;
          string placementId = "rewardedVideo";
          var options = new ShowOptions {
                          resultCallback = HandleShowResult
                        };
          Advertisement.Show(placementId, options);
        } else {
          NoAds.SetActive(true);
        }
        PlayerPrefs.SetInt("RewardAd_Status", 1);
      } else if (PlayerPrefs.GetInt("RewardAd_Status") == 1) {
        if (Advertisement.IsReady()) {
          isGold = false;
          string placementId = "rewardedVideo";
          var options = new ShowOptions {
                          resultCallback = HandleShowResult
                        };
          Advertisement.Show(placementId, options);
        } else if (this.rewardBasedVideoAd.IsLoaded()) {
          rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
          rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
          isGold = false;
          this.rewardBasedVideoAd.Show();
          LoadRewared();
        } else {
          NoAds.SetActive(true);
        }
        PlayerPrefs.SetInt("RewardAd_Status", 0);
      }
    } else {
      if (this.rewardBasedVideoAd.IsLoaded()) {
        rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        isGold = false;
        this.rewardBasedVideoAd.Show();
        LoadRewared();
      }
      PlayerPrefs.SetInt("RewardAd_Status", 1);
    }
  }

  public void ShowGoldRewarded() {
    // At 0 or with no key, Google is tried, then Unity, and GoldRewarded becomes 1 only if an ad
    // was shown. PreviousDay gets the current time as ToBinary text on every attempt, even when
    // NoAds is shown. At 1 only NoAds is shown.
    if (PlayerPrefs.HasKey("GoldRewarded")) {
      if (PlayerPrefs.GetInt("GoldRewarded") == 0) {
        if (this.rewardBasedVideoAd.IsLoaded()) {
          rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
          rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
          isGold = true;
          this.rewardBasedVideoAd.Show();
          LoadRewared();
          PlayerPrefs.SetInt("GoldRewarded", 1);
        } else if (Advertisement.IsReady()) {
          isGold = true;
          string placementId = "rewardedVideo";
          var options = new ShowOptions {
                          resultCallback = HandleShowResult
                        };
          Advertisement.Show(placementId, options);
          PlayerPrefs.SetInt("GoldRewarded", 1);
        } else {
          NoAds.SetActive(true);
        }
        PlayerPrefs.SetString("PreviousDay", DateTime.Now.ToBinary().ToString());
      } else if (PlayerPrefs.GetInt("GoldRewarded") == 1) {
        NoAds.SetActive(true);
      }
    } else {
      if (this.rewardBasedVideoAd.IsLoaded()) {
        rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        isGold = true;
        this.rewardBasedVideoAd.Show();
        LoadRewared();
        PlayerPrefs.SetInt("GoldRewarded", 1);
      } else if (Advertisement.IsReady()) {
        isGold = true;
        string placementId = "rewardedVideo";
        var options = new ShowOptions {
                        resultCallback = HandleShowResult
                      };
        Advertisement.Show(placementId, options);
        PlayerPrefs.SetInt("GoldRewarded", 1);
      } else {
        NoAds.SetActive(true);
      }
      PlayerPrefs.SetString("PreviousDay", DateTime.Now.ToBinary().ToString());
    }
  }

  public event EventHandler<EventArgs> OnAdLoaded;
  public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
  public event EventHandler<EventArgs> OnAdOpening;
  public event EventHandler<EventArgs> OnAdStarted;
  public event EventHandler<EventArgs> OnAdClosed;
  public event EventHandler<Reward> OnAdRewarded;
  public event EventHandler<EventArgs> OnAdLeavingApplication;

  public void HandleOnAdLoaded(object sender, EventArgs args) {
  }

  /// <summary>
  /// Retries the load immediately after any failure.
  /// </summary>
  public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
    LoadRewared();
  }

  public void HandleOnAdOpening(object sender, EventArgs args) {
  }

  public void HandleOnAdStarted(object sender, EventArgs args) {
  }

  public void HandleOnAdClosed(object sender, EventArgs args) {
    adClosed = true;
    LoadRewared();
  }

  public void HandleOnAdRewarded(object sender, Reward args) {
    isRewarded = true;
  }

  public void HandleOnAdLeavingApplication(object sender, EventArgs args) {
  }

  // The ad object outlives the scene, so its handlers are released with this object.
  void OnDestroy() {
    RewardBasedVideoAd rewardBasedVideoAd = RewardBasedVideoAd.Instance;
    rewardBasedVideoAd.OnAdClosed -= HandleOnAdClosed;
    rewardBasedVideoAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
    rewardBasedVideoAd.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
    rewardBasedVideoAd.OnAdLoaded -= HandleOnAdLoaded;
    rewardBasedVideoAd.OnAdOpening -= HandleOnAdOpening;
    rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
    rewardBasedVideoAd.OnAdStarted -= HandleOnAdStarted;
  }


  // Update is called once per frame
  void Update() {
    // Pays once per Google ad that was rewarded and closed, then shows RewardReceived. adClosed
    // stays set after an unrewarded close, so a later reward alone then triggers the payout.
    if (adClosed && isRewarded) {
      RewardPlayer();
      isRewarded = false;
      adClosed = false;
      RewardReceived.SetActive(true);
    }
  }

  /// <summary>
  /// Only Finished pays, adding 2000 Money or 5 Gold according to isGold, then asks CreditManager
  /// to UpdateCredits; skipped and failed views are only logged.
  /// </summary>
  private void HandleShowResult(ShowResult result) {
    switch (result) {
    case ShowResult.Finished: {
      creditManager = GameObject.Find("CreditManager");
      if (!isGold) {
        int total = PlayerPrefs.GetInt("Money");
        total = total + 2000;
        PlayerPrefs.SetInt("Money", total);
      } else {
        int total = PlayerPrefs.GetInt("Gold");
        total = total + 5;
        PlayerPrefs.SetInt("Gold", total);
      }
      creditManager.SendMessage("UpdateCredits");
      RewardReceived.SetActive(true);
    } break;
    case ShowResult.Skipped:
      Debug.Log("Ad Skipped");
      break;
    case ShowResult.Failed: {
      Debug.Log("Video Load Failed");
    } break;
    }
  }
}
