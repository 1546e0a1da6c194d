using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's main script: the gold balance and the ability stock kept in PlayerPrefs, the shop
/// toggle, the player's music and sound switches, the start of a run and its end.
/// </summary>
public class MainScriptUpgradeChooseBall : MonoBehaviour
{
    /// <summary>
    /// True while the player has switched the music / the sounds off; pauseScript leaves such a
    /// channel alone.
    /// </summary>
    public static bool musiconoffbool, soundsonoffbool;

    /// <summary>The chosen location, 0 to 2, set by ChooseLocation.ToChooseBall.</summary>
    public int correctlocchoose;

    public float StandartActionTimeAbility, StandartReloadTimeAbility;
    public float ShieldActionTime, ShieldReloadTime;
    public float MagnetActionTime, MagnetReloadTime;
    public float StopTimeActionTime, StopTimeReloadTime;

    public Text GoldCountText;
    public GameObject ShopCanvas;

    public Text NameBallLabel;
    public string[] NameBalls;

    public GameObject CanvasChooseBall;
    public GameObject BlurTexture;
    public ChooseLocation ChooseLocationScript;
    public SpawnMazesControlMotion Spawn;
    public ControlBall Control;
    public AudioPlayScript CameraAudioScript;
    public pauseScript PauseScript;
    public GameObject GameOverCanvas;

    /// <summary>The stock that ControlBall checks: 0 shields, 1 magnets, 2 stoptimes.</summary>
    static readonly string[] AbilityStock = { "shields", "magnets", "stoptimes" };

    void Start()
    {
        SetGoldCount();
        // The switches are static and outlive a scene reload: the new scene's sources take them.
        PauseScript.AudioMusic.mute = musiconoffbool;
        for (int i = 0; i < PauseScript.AudioSounds.Length; i++) { PauseScript.AudioSounds[i].mute = soundsonoffbool; }
    }

    public void SetGoldCount()
    {
        GoldCountText.text = PlayerPrefs.GetInt("gold").ToString();
    }

    public void GoldPlus(int count)
    {
        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + count);
        SetGoldCount();
    }

    public void GoldMinus(int count)
    {
        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - count);
        SetGoldCount();
    }

    /// <summary>True when the gold covers the price.</summary>
    public bool CheckMoneyCount(int price)
    {
        return PlayerPrefs.GetInt("gold") >= price;
    }

    public void ShopOpenClose()
    {
        ShopCanvas.SetActive(!ShopCanvas.activeSelf);
    }

    public void MinusAmountOfAbilityFunction(ref int IndexOfAbility)
    {
        PlayerPrefs.SetInt(AbilityStock[IndexOfAbility], PlayerPrefs.GetInt(AbilityStock[IndexOfAbility]) - 1);
    }

    /// <summary>Reached from an animation event of the choose-ball screen (detectchangenameball.cht).</summary>
    public void ChangeTextND()
    {
        NameBallLabel.text = NameBalls[correctlocchoose];
    }

    /// <summary>
    /// The choose-ball screen's play button: builds the chosen location, lays the first blocks,
    /// plays the location's music and sets the ball going; distance counts from one second on.
    /// </summary>
    public void StartRun()
    {
        CanvasChooseBall.SetActive(false);
        BlurTexture.SetActive(false);
        ChooseLocationScript.ccc();
        Spawn.GenerateFirstBlocks();
        CameraAudioScript.PlayMusic(correctlocchoose);
        Control.enabled = true;
        Spawn.StartCoroutine(Spawn.DistanceCountPlus());
    }

    /// <summary>
    /// Stops the run and keeps the distance as the chosen location's best, under the keys that
    /// ChooseLocation reads, when it is higher.
    /// </summary>
    public void GameOver()
    {
        Control.enabled = false;
        Spawn.distancecountplusbool = false;
        string bestkey = correctlocchoose == 0 ? "bestrecord" : "bestrecord" + correctlocchoose;
        if (Spawn.DistanceCount > PlayerPrefs.GetFloat(bestkey))
        {
            PlayerPrefs.SetFloat(bestkey, Spawn.DistanceCount);
        }
        GameOverCanvas.SetActive(true);
        ControlShowADS.EventCallAlert();
    }

    public void MusicOnOff()
    {
        musiconoffbool = !musiconoffbool;
        PauseScript.AudioMusic.mute = musiconoffbool;
    }

    public void SoundsOnOff()
    {
        soundsonoffbool = !soundsonoffbool;
        for (int i = 0; i < PauseScript.AudioSounds.Length; i++) { PauseScript.AudioSounds[i].mute = soundsonoffbool; }
    }
}
