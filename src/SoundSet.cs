/*
 * Applies the 0 to 10 volume settings: musicVolume scales UpdateNUI's story sound source and
 * soundVolume sets AudioListener.volume.
 */
using UnityEngine;

public class SoundSet : MonoBehaviour {
	public static SoundSet Instance;
	
	public UILabel musicVolumeLabel;
	public UILabel soundVolumeLabel;

	public int soundVolume = 10;
	public int musicVolume = 1;
	
	void Start () {
		Instance = this;
		musicVolumeLabel.text = musicVolume.ToString();

        // Float division maps the setting to 0 to 1, so the default 1 gives 0.1.
        GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().playStorySound.volume = musicVolume / 10.0f;
	}
	
	public void AddRecMusicVolume(){
        GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().playStorySound.volume = musicVolume / 10.0f;
	}

	public void AddRecSoundVolume(){
		AudioListener.volume = soundVolume / 10.0f;
	}
	
}
