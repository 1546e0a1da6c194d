/*
 * Mutes the music and sound sources while an interstitial or rewarded video is on screen and
 * unmutes them when it closes. It hooks the static ad events in Start and unhooks them in
 * OnDestroy. A source whose flag, musiconoffbool or soundsonoffbool, is true is left untouched.
 */
using UnityEngine;

public class pauseScript : MonoBehaviour 
{
    public AudioSource AudioMusic;
    public AudioSource[] AudioSounds;

	void Start () 
    {
        AMEvents.Ad.Interstitial.Impression += OnPause;
        AMEvents.Ad.Interstitial.Closed += OffPause;
        AMEvents.Ad.RewardedVideo.Impression += OnPause;
        AMEvents.Ad.RewardedVideo.Closed += OffPause;
	}

    /// <summary>
    /// A scene load destroys this script, so its handlers leave the static events with it.
    /// </summary>
    void OnDestroy()
    {
        AMEvents.Ad.Interstitial.Impression -= OnPause;
        AMEvents.Ad.Interstitial.Closed -= OffPause;
        AMEvents.Ad.RewardedVideo.Impression -= OnPause;
        AMEvents.Ad.RewardedVideo.Closed -= OffPause;
    }
	
    public void OffPause()
    {
       // Unmutes only when the matching flag is false, so this method never touches a source whose
       // flag is set.
       if (!MainScriptUpgradeChooseBall.musiconoffbool) { AudioMusic.mute = false; }
       if (!MainScriptUpgradeChooseBall.soundsonoffbool) { for (int i = 0; i < AudioSounds.Length; i++) { AudioSounds[i].mute = false; } }    
        
    }

    public void OnPause()
    {
            if (!MainScriptUpgradeChooseBall.musiconoffbool) { AudioMusic.mute = true; }
        if (!MainScriptUpgradeChooseBall.soundsonoffbool) { for (int i = 0; i < AudioSounds.Length; i++) { AudioSounds[i].mute = true; } }
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so holding Q or W repeats the mute or
        // unmute each frame.
        if (Input.GetKey(KeyCode.Q))
        { OnPause(); }

        if (Input.GetKey(KeyCode.W))
        { OffPause(); }
    }
}
