/*
 * Runs the startup loading screen: it animates its widgets in, waits for a social service to be
 * registered, checks the app version with the server, may sign in and fetch newer player data,
 * then loads MainNewUI additively and animates out once it is done. Every branch of those requests
 * ends in the update popup or in LoadMainScene. Tapping the tips button cycles through tips, and
 * the loading texts advance with load progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using static VellaDor.Zombie.Common.Debugger;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Service.Server;
using VellaDor.Zombie.UI;
using DG.Tweening;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LoadingScene : MonoBehaviour {
    public TMP_Text lbLoading;
    public TMP_Text lbTips;
    public tk2dUIItem nextTips;
    public TMP_Text lbTipsNumber;

    public tk2dBaseSprite character;
    public tk2dBaseSprite loadingIcon;
    public tk2dBaseSprite mainIcon;
    public GameObject tipsObj;
    public GameObject loadingObj;
    public GameObject loadingEffect;

    public UpdatePopup updatePopup;

    public tk2dBaseSprite bg;
    public tk2dBaseSprite building;

    private AsyncOperation loadScene;

    /// <summary>
    /// Hold localization keys, not display text; each is passed through ScriptLocalization.Get
    /// before it is shown.
    /// </summary>
    public List<string> tipsCollection;
    public List<string> loadingTextCollection;

    private int currentTipsIndex;
    private int currentLoadingTextIndex;

    private float lastTimeClick;
    private float lastDownTime;

    private int nextIndex;

    void Awake () {
        // Height-to-width ratio: a 1080×2340 portrait screen has aspect ≈0.46 and ratio ≈2.17,
        // which is above 1.9, so the background is scaled to 1.2.
        var ratio = 1 / Camera.main.aspect;
        bg.transform.localScale = ratio > 1.9f ? new Vector2 (1.2f, 1.2f) : new Vector2 (1f, 1f);
    }

    IEnumerator Start () {
        LoadData ();

        // Polls once per frame until an ISocialService is registered, with no timeout.
        while (ServiceLocator.Get<ISocialService> () == null) {
            yield return null;
        }

        ServiceLocator.Get<ISocialService> ().Init ();

        // The version request is sent only after the main icon's 0.8 s intro tween completes.
        DoStart (() => {
            var appVersionRequest = new AppVersionRequest ();
            appVersionRequest.Send ().Success (appVersionResponse => {
                try {
                    // Both versions are compared as dotted numbers, whatever the device's
                    // culture, so "1.10" is higher than "1.9"; any parse error skips the check.
                    Version myVersion = new Version (NativePlatform.Instance.GetAppVersion ());
                    // Formatting with one to four decimals turns 2 into "2.0", because Version
                    // rejects a single component such as "2".
                    var serverVersion = new Version (appVersionResponse.message.latestVersion.ToString ("0.0###", CultureInfo.InvariantCulture));
                    if (myVersion >= serverVersion) {
                        TryPullingDataFromServer ();
                    } else {
                        updatePopup.Show ();
                    }
                } catch (Exception) {
                    TryPullingDataFromServer ();
                }
            }).Failure ((code, reason) => {
                LoadMainScene ();
            });
        });
    }


    /// <summary>
    /// With a cached game_center_id, the server sync runs only when player_gas is also saved.
    /// Otherwise a social login is tried; on success the ID is cached and the saved level and gas
    /// are sent, or level 1 and gas "0" if none are saved.
    /// </summary>
    private void TryPullingDataFromServer () {
        var deviceID = SystemInfo.deviceUniqueIdentifier;
        var playerID = string.Empty;
        var level = 1;
        var gas = "0";
        if (PlayerPrefs.HasKey ("game_center_id")) {
            playerID = PlayerPrefs.GetString ("game_center_id");
            if (PlayerPrefs.HasKey ("player_gas")) {
                gas = PlayerPrefs.GetString ("player_gas");
                level = PlayerPrefs.GetInt ("player_level");
                LoadNewDataFromServer (playerID, deviceID, level, gas);
            } else {
                LoadMainScene ();
            }
        } else {
            ServiceLocator.Get<ISocialService> ().Login (success => {
                if (success) {
                    playerID = Social.localUser.id;
                    Log.Invoke ("User ID : " + playerID);
                    PlayerPrefs.SetString ("game_center_id", Social.localUser.id);
                    if (PlayerPrefs.HasKey ("player_gas")) {
                        gas = PlayerPrefs.GetString ("player_gas");
                        level = PlayerPrefs.GetInt ("player_level");
                    }
                    LoadNewDataFromServer (playerID, deviceID, level, gas);
                } else {
                    LoadMainScene ();
                }
            });
        }
    }



    /// <summary>
    /// Full player data is fetched only when the server says the local level and gas are not the
    /// highest. The data is stored on the ServerDataResponse service, and every failure still loads
    /// the main scene.
    /// </summary>
    private void LoadNewDataFromServer (string playerID, string deviceID, int level, string gas) {
        var checkTheHighestDataRequest = new CheckTheHighestDataRequest (playerID, deviceID, level, gas);
        checkTheHighestDataRequest.Send ().Success (higestData => {
            if (!higestData.message.isHighest) {
                var playerDataRequest = new PlayerDataRequest (playerID, deviceID);
                playerDataRequest.Send ().Success (playerDataResponse => {
                    PlayerPrefs.SetInt ("FirstTimeLoginToGameCenter", 1);
                    try {
                        if (playerDataResponse != null) {
                            // A null link in this chain throws and the catch stores null; a null
                            // Gas leaves the stored response unchanged.
                            if (playerDataResponse.message.data.info.Detail.Gas != null) {
                                ServiceLocator.Get<ServerDataResponse> ().playerDataResponse = playerDataResponse;
                            }
                        }
                    } catch (Exception) {
                        ServiceLocator.Get<ServerDataResponse> ().playerDataResponse = null;
                    }
                    LoadMainScene ();
                }).Failure ((code, reason) => {
                    LoadMainScene ();
                });
            } else {
                LoadMainScene ();
            }
        }).Failure ((code, reason) => {
            LoadMainScene ();
        });
    }
    /// <summary>
    /// Additive loading keeps this screen visible while MainNewUI loads, and DoWait tracks the
    /// progress.
    /// </summary>
    private void LoadMainScene()
    {
        lastTimeClick = Time.realtimeSinceStartup;
        lastDownTime = lastTimeClick;
        loadScene = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainNewUI", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        StartCoroutine(DoWait());
    }


    /// <summary>
    /// Snaps the widgets to their start positions and tweens them up; the callback fires when the
    /// main icon tween completes.
    /// </summary>
    private void DoStart (System.Action callback = null) {
        nextTips.OnDown += NextTips_OnDown;
        nextTips.OnRelease += NextTips_OnRelease;
        RotateLoadingIcon ();
        mainIcon.transform.localPosition = Vector3.up * 60f;
        character.transform.localPosition = Vector3.up * -120f;
        loadingObj.transform.localPosition = new Vector3 (-4.83f, -70f, 0);

        character.transform.DOLocalMoveY (-63f, 0.8f).SetEase (Ease.OutBack, 0.3f, 0.3f);
        loadingObj.transform.DOLocalMoveY (-60.5f, 0.5f).SetEase (Ease.OutBack);
        mainIcon.transform.DOLocalMoveY (10, 0.8f).SetEase (Ease.OutBack, 0.3f, 0.3f).OnComplete (() => {
            if (callback != null) {
                callback ();
            }
        });

        lbTipsNumber.text = I2.Loc.ScriptLocalization.Get ("TID_TIP_1") + (currentTipsIndex + 1);
        lbTips.text = I2.Loc.ScriptLocalization.Get (tipsCollection[currentTipsIndex]);
        if (loadingTextCollection[currentLoadingTextIndex].Length >= 27) {
            lbLoading.text = I2.Loc.ScriptLocalization.Get (loadingTextCollection[currentLoadingTextIndex]);
        } else {
            lbLoading.text = I2.Loc.ScriptLocalization.Get (loadingTextCollection[currentLoadingTextIndex]);
        }
    }

    private void NextTips_OnRelease () {
        lastDownTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Wraps around: with 5 tips, index 4 is set to -1 and then incremented to 0.
    /// </summary>
    private void NextTips_OnDown () {
        if (currentTipsIndex + 1 == tipsCollection.Count) {
            currentTipsIndex = -1;
        }
        currentTipsIndex++;
        lbTipsNumber.text = I2.Loc.ScriptLocalization.Get ("TID_TIP_1") + (currentTipsIndex + 1);
        lbTips.text = I2.Loc.ScriptLocalization.Get (tipsCollection[currentTipsIndex]);
        lastTimeClick = Time.realtimeSinceStartup;
    }

    private void RotateLoadingIcon () {
        // Adding 30 degrees every 0.3 s, forever, spins the icon at 100 degrees per second.
        loadingIcon.transform.DORotate (new Vector3 (0, 0, 30f), 0.3f).SetLoops (-1, LoopType.Incremental);
    }

    /// <summary>
    /// When the main icon's exit tween finishes, this object is hidden, MainNewUI is activated and
    /// made the active scene, and this component's coroutines stop.
    /// </summary>
    private void DoEnd () {
        loadingIcon.transform.DOKill ();
        character.DOFade (0, 0.4f);
        loadingObj.transform.DOLocalMoveY (-70, 0.5f).SetEase (Ease.InBack);
        mainIcon.transform.DOLocalMoveY (60f, 0.8f).SetEase (Ease.InBack, 0.3f, 0.25f).OnComplete (() => {
            transform.gameObject.SetActive (false);
            loadScene.allowSceneActivation = true;
            UnityEngine.SceneManagement.SceneManager.SetActiveScene (UnityEngine.SceneManagement.SceneManager.GetSceneByName ("MainNewUI"));
            StopAllCoroutines ();
        });
        bg.transform.DoFadeIncludeChildren (0, 8f, 0f);
        tipsObj.transform.DOLocalMoveX (70f, 0.5f).SetEase (Ease.InBack);
        ServiceLocator.Get<ISoundEngine> ().PlaySFX (VellaDor.Zombie.SoundFxName.TransitionScreen);
    }

    /// <summary>
    /// Integer Random.Range excludes its maximum, so the start indexes lie in 0..Count-1; an empty
    /// list yields 0, which DoStart cannot index.
    /// </summary>
    private void LoadData () {
        tipsCollection = JsonConvert.DeserializeObject<List<string>> (Resources.Load<TextAsset> (VellaDor.Zombie.ResourceConfig.TipsData).text);
        loadingTextCollection = JsonConvert.DeserializeObject<List<string>> (Resources.Load<TextAsset> (VellaDor.Zombie.ResourceConfig.LoadingData).text);
        currentTipsIndex = UnityEngine.Random.Range (0, tipsCollection.Count);
        currentLoadingTextIndex = UnityEngine.Random.Range (0, loadingTextCollection.Count);
    }

    private IEnumerator DoWait () {
        while (!loadScene.isDone) {
            // Advances at most one step per frame: the text first changes once progress is above
            // 0, then above 0.16, 0.32 and so on, wrapping to the first text after the last.
            if (loadScene != null && loadScene.progress > 0.16 * nextIndex) {
                nextIndex++;
                currentLoadingTextIndex++;

                if (currentLoadingTextIndex >= loadingTextCollection.Count) {
                    currentLoadingTextIndex = 0;
                }

                lbLoading.text = I2.Loc.ScriptLocalization.Get (loadingTextCollection[currentLoadingTextIndex]);

            }
            yield return new WaitForEndOfFrame ();
        }
        DoEnd ();
        yield break;
    }
}
