/*
 * Applies the saved music and sound-effect volumes to SoundController's sources and stores them in
 * PlayerPrefs. Start seeds both at 1 on first run, pushes the stored values to every source and
 * sets this object's Slider, chosen by GameObject name. SetMusicVolume and SetSoundsVolume copy
 * the Slider value to the sources and save it.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the defaults are written only while
        // the flag is unset.
        if (PlayerPrefs.GetInt("IsFirstVolume") == 0)
        {
            PlayerPrefs.SetInt("IsFirstVolume", 1);
            PlayerPrefs.SetFloat(MyConstants.MUSIC_VOLUME, 1f);
            PlayerPrefs.SetFloat(MyConstants.SOUNDS_VOLUME, 1f);
        }

        for (int i = 0; i < SoundController.Instance.bgMusics.Length; i++)
        {
            SoundController.Instance.bgMusics[i].volume = PlayerPrefs.GetFloat(MyConstants.MUSIC_VOLUME);
        }
        for (int i = 0; i < SoundController.Instance.soundEffects.Length; i++)
        {
            SoundController.Instance.soundEffects[i].volume = PlayerPrefs.GetFloat(MyConstants.SOUNDS_VOLUME);
        }
        // Only objects named exactly MusicSlider or SoundEffectsSlider get a slider value; any
        // other name just applies the volumes.
        if (gameObject.name == "MusicSlider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat(MyConstants.MUSIC_VOLUME);
        }
        if (gameObject.name == "SoundEffectsSlider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat(MyConstants.SOUNDS_VOLUME);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMusicVolume()
    {
        for (int i = 0; i < SoundController.Instance.bgMusics.Length; i++)
        {
            SoundController.Instance.bgMusics[i].volume = GetComponent<Slider>().value;
        }
        PlayerPrefs.SetFloat(MyConstants.MUSIC_VOLUME, GetComponent<Slider>().value);
    }

    public void SetSoundsVolume()
    {
        for (int i = 0; i < SoundController.Instance.soundEffects.Length; i++)
        {
            SoundController.Instance.soundEffects[i].volume = GetComponent<Slider>().value;
        }
        PlayerPrefs.SetFloat(MyConstants.SOUNDS_VOLUME, GetComponent<Slider>().value);
    }
}
