/*
 * Keeps the audio source's mute state in PlayerPrefs as 0 or 1. Start applies the stored state,
 * the mute button flips both the audio and the stored value, and Close returns to the pause menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUiController : MonoBehaviour
{
    [SerializeField]
    private Button closeButton;

    [SerializeField] 
    private Button muteButton;

    [SerializeField] 
    private Button joyStickButton;

    [SerializeField]
    private UiController uiController;

    [SerializeField]
    private AudioSource audioSource;

    const string muteKey = "muteKey";

    // Start is called before the first frame update
    private void Start()
    {
        this.closeButton.onClick.AddListener(this.Close);
        this.muteButton.onClick.AddListener(this.MuteToggle);
        this.GetMute();

    }

    private void GetMute()
    {
        // GetInt returns 0 for a key that was never set, so sound starts unmuted by default.
        int muteInt = PlayerPrefs.GetInt(muteKey);
        this.audioSource.mute = muteInt > 0;
    }

    private void MuteToggle()
    {
        // The toggle reads the stored value rather than audioSource.mute, so PlayerPrefs decides
        // the new state.
        int muteKeyInt = PlayerPrefs.GetInt(muteKey);
        if(muteKeyInt > 0)
        {
            this.audioSource.mute = false;
            PlayerPrefs.SetInt(muteKey, 0);
            //unmute
        }
        else
        {
            this.audioSource.mute = true;
            PlayerPrefs.SetInt(muteKey, 1);
            //mute
        }
    }

    private void Close()
    {
        this.uiController.OpenPauseMenu();
    }

}
