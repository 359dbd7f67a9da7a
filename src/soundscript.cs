/*
 * SoundOnPlease mutes and SoundOFFPlease unmutes. Both swap the icons and save Sound, which
 * MasterControllerScript.Start reads.
 */
using UnityEngine;

public class soundscript : MonoBehaviour {

	public GameObject SoundOn, SoundOff;
	public  void SoundOnPlease()
	{
		SoundOn.SetActive (false);
		SoundOff.SetActive (true);
		AudioListener.volume = 0f;

		PlayerPrefs.SetInt ("Sound", 0);
	}
	public  void SoundOFFPlease()
	{
		SoundOn.SetActive (true);
		SoundOff.SetActive (false);
		AudioListener.volume = 1f;
		PlayerPrefs.SetInt ("Sound", 1);
	}
}
