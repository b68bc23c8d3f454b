/*
 * Applies and saves the control scheme and sound choice. Start reads Control (0 UI, 1 steering, 2
 * tilt) and Sound (0 on, 1 off) from PlayerPrefs and calls the matching click handler. Each
 * handler shows one tick or toggles the sound objects and volume, then writes its value back. A
 * missing key reads 0, which gives the UI scheme with sound on.
 */
using UnityEngine;
using UnityEngine.UI;

public class setting : MonoBehaviour {

	public GameObject SoundOn, SoundOf, OnClickUI, OnClickSteering, OnClickTilt ;


    public GameObject UITick, SteeringTick, TiltTick;
	// Use this for initialization
	void Start () {

        if (PlayerPrefs.GetInt("Control") == 0)
        {
            OnClickUiButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            OnClickSteeringButton(); 
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            OnClickTiltButton(); 
        }



        if (PlayerPrefs.GetInt("Sound") == 0) { OnClickSoundon(); }
        else if (PlayerPrefs.GetInt("Sound") == 1) { OnClickSoundof(); }

      
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickUiButton(){
        UITick.SetActive(true); SteeringTick.SetActive(false); TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 0);
	}
	public void OnClickSteeringButton(){
        UITick.SetActive(false); SteeringTick.SetActive(true); TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 1);
	}

	public void OnClickTiltButton(){
        UITick.SetActive(false); SteeringTick.SetActive(false); TiltTick.SetActive(true);
        PlayerPrefs.SetInt("Control", 2);
	}



	public void OnClickSoundon(){


		// SoundOf is shown while sound is on, and SoundOn while it is off. AudioListener.volume is
		// global, so it mutes or restores all audio.
		SoundOf.SetActive (true);
		SoundOn.SetActive (false);
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("Sound", 0);

	}
	public void OnClickSoundof(){

        SoundOf.SetActive (false);
		SoundOn.SetActive (true);

        AudioListener.volume = 0;
        PlayerPrefs.SetInt("Sound", 1);

	}
}
