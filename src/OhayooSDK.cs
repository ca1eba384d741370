/*
 * Initializes the SDK on Awake and subscribes to its anti-addiction event, whose handler sets a
 * flag and quits the app. Update repeats the quit every frame while the flag is set, and OnDestroy
 * unsubscribes.
 */
using Ohayoo.CSharp;
using Ohayoo.Unity3d.NewFast;
using UnityEngine;

/// <summary>
/// 防沉迷
/// </summary>
public class OhayooSDK : MonoBehaviour
{
    bool _needQuit;

    void Awake()
    {
        OhayooSdkUtils.Initialize();
        OhayooSdkUtils.OnSdkAntiAddiction += OnSdkAntiAddiction;
    }

    private void OnSdkAntiAddiction(int antiType, bool autoPopup, string tip)
    {
        _needQuit = true;
        Application.Quit();
    }

    void Update()
    {
        if (Application.isPlaying && _needQuit)
            Application.Quit();
    }

    void OnDestroy()
    {
        OhayooSdkUtils.OnSdkAntiAddiction -= OnSdkAntiAddiction;
    }
}
