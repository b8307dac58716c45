/// <summary>
/// Flips the saved audio setting and applies it to the listener at once.
/// </summary>
public class SettingsPage : UIPage
{
    public void ToggleAudio()
    {
        bool on = !SaveData.AudioEnabled();
        SaveData.SetAudioEnabled(on);
        AudioManager.SetAudioState(on);
    }
}
