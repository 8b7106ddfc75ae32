/*
 * Owns the game's audio sources behind a persistent Instance: the first copy survives scene loads
 * and later copies destroy themselves. At start it applies the saved music and sound volumes to
 * the bgMusics and soundEffects arrays. Its public methods each play or stop one named source.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioSource bgMusic, donut_bg, burger_bg, breakfast_bg, steak_bg, valentine_bg;
    public AudioSource tapSound, levelComplete, levelFailed, coinsCollect, popupMoveIn, orderAppears, pouringSound, cookingSound, flareSound, binSound, doneSound, takeRewardSound, mixerSound, fireworkSound;

    public AudioSource[] bgMusics, soundEffects;

    private void Awake()
    {
        if (Instance == null)
        {
            // Only the first copy is marked persistent; duplicates are removed by DestroyImmediate
            // instead.
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            DestroyImmediate(gameObject);
        }
    }
    void Start()
    {
        // Volumes come from PlayerPrefs, which returns 0 for a missing key, so without a saved
        // value every source in these arrays starts silent. Named sources left out of the arrays
        // keep their inspector volume.
        for (int i = 0; i < bgMusics.Length; i++)
        {
            bgMusics[i].volume = PlayerPrefs.GetFloat(MyConstants.MUSIC_VOLUME);
        }
        for (int i = 0; i < soundEffects.Length; i++)
        {
            soundEffects[i].volume = PlayerPrefs.GetFloat(MyConstants.SOUNDS_VOLUME);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plays bgMusic from the start and logs its name and current volume.
    /// </summary>
    public void EnableBgMusic()
    {
       
            Debug.Log("BG NAME :::: " + bgMusic.name + "BG VOLUME ::::" + bgMusic.volume);
            bgMusic.Play();
        
    }

    public void DisableBgMusic()
    {
            bgMusic.Stop();
    }

    /// <summary>
    /// Sets only bgMusic's volume, and always on Instance rather than on this component.
    /// </summary>
    public void SetVolume(float volume)
    {
        Instance.bgMusic.volume = volume;
    }

    public void PlayDonutBG()
    {
        donut_bg.Play();
    }

    public void StopDonutBG()
    {
        donut_bg.Stop();
    }

    public void PlayBurgerBG()
    {
        burger_bg.Play();
    }

    public void StopBurgerBG()
    {
        burger_bg.Stop();
    }

    public void PlayBreakfastBG()
    {
        breakfast_bg.Play();
    }
    public void PlaySteakBG()
    {
        steak_bg.Play();
    }

    public void StopSteakBG()
    {
        steak_bg.Stop();
    }

    public void StopBreakfastBG()
    {
        breakfast_bg.Stop();
    }

    public void PlayValentineBG()
    {
        valentine_bg.Play();
    }

    public void StopValentineBG()
    {
        valentine_bg.Stop();
    }
    

    public void TapSound()
    {
        tapSound.Play();
    }

    public void LevelCompleteSound()
    {
        levelComplete.Play();
    }

    public void LevelFailedSound()
    {
        levelFailed.Play();
    }

    public void CoinsCollectSound()
    {
        coinsCollect.Play();
    }

    public void PopupMoveIn()
    {
        popupMoveIn.Play();
    }

    public void OrderAppears()
    {
        orderAppears.Play();
    }

    public void PouringSound()
    {
        pouringSound.Play();
    }

    public void PouringSoundStop()
    {
        pouringSound.Stop();
    }

    public void Cookingsound()
    {
        cookingSound.Play();
    }

    public void FlareSound()
    {
        flareSound.Play();
    }

    public void BinSound()
    {
        binSound.Play();
    }

    public void DoneSound()
    {
        doneSound.Play();
    }

    public void TakeRewardSound()
    {
        takeRewardSound.Play();
    }

    public void MixerSound()
    {
        mixerSound.Play();
    }

    public void MixerSoundStop()
    {
        mixerSound.Stop();
    }

    public bool isMixerPLaying()
    {
        return mixerSound.isPlaying;
    }

    /// <summary>
    /// Starts the firework sound only when it is not already playing, so repeated calls do not
    /// restart it.
    /// </summary>
    public void FireworkSound()
    {
        if (!fireworkSound.isPlaying)
        {
            fireworkSound.Play();
        }
    }

    public void FireworkSoundStop()
    {
        fireworkSound.Stop();
    }
}
