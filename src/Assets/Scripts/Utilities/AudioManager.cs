/*
 * Singleton that adds two AudioSources to its own game object in Awake: a looping one for
 * background music and one for sound effects. PlaySound loads the clip named after the enum value
 * under Sound/ and sends it to one source or the other by whether that name starts with Bgm.
 * Volumes are SettingData bar widths divided by FullBar, so a bar at 124 plays at 0.5.
 */
using UnityEngine;

public enum SoundIds
{
    BgmMenu, BgmBegin, BgmWin, BgmLose, BgmTransfer,
    ButtonClick, ButtonBack, PurchaseSuccess, DraftProceed, GetNewPlayer, TeamUpgrade, Ui_LevelUp, DoorBell,
    PitcherStrong, PitcherWeak, CatcherMitt, CatcherMitt3,
    BatterSwingStrong, BatterSwingWeak, Batting, BattingBigHit, BattingBunt, BattingTip, Hit, HomeRun, BallLand,
    FielderCatchStrong, FielderCatchWeak, FielderSliding, FielderThrowWeak,
    CrowdNormal, CrowdHit, CrowdBigHit2, CrowdBatting2, CrowdBoo2, CrowdBooShort
}

/// <summary>
/// Plays the music (the Bgm ids) and the sound effects, at the volumes of the settings' bars.
/// Each clip is the resource "Sound/" + its id.
/// </summary>
public class AudioManager : MonoInstance<AudioManager>
{
    private const float FullBar = 248f;//MusicDrag: 480-232

    private AudioSource music;
    private AudioSource sound;

    public override void Awake()
    {
        base.Awake();
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
        sound = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySound(SoundIds id)
    {
        SettingData setting = AppManager.instance.StoreManager.settingData;
        AudioClip clip = Resources.Load("Sound/" + id) as AudioClip;
        // A Bgm id replaces the music clip and restarts it, so one track plays at a time; effects
        // can overlap through PlayOneShot.
        if (id.ToString().StartsWith("Bgm"))
        {
            music.clip = clip;
            SetVolume(setting.musicOn);
            music.Play();
        }
        else
        {
            sound.PlayOneShot(clip, setting.soundOn / FullBar);
        }
    }

    /// <summary>
    /// v is a bar width, not a 0-1 value: 248 gives 1 and 62 gives 0.25.
    /// </summary>
    public void SetVolume(float v)
    {
        music.volume = v / FullBar;
    }
}
