/*
 * Seeds default PlayerPrefs values at start, opens the settings and exit panels, quits the app on
 * confirmation, and plays two sounds. Other code can ask for the purchase sound by setting a
 * static flag, which Update then consumes.
 */
using UnityEngine;

public class MainUtill : MonoBehaviour {

	public AudioSource AS;

	public GameObject BlackScreen;
	public GameObject Setting;
	public GameObject Exit;

	public AudioClip[] ACC;

	/// <summary>
	/// Set this to true from anywhere, and the next Update clears it and plays ACC[1] once.
	/// </summary>
	public static bool PlayBuySound  = false;

	// Use this for initialization
	void Start () {
		// Each block writes a default only when the key is absent, so saved values survive later
		// launches.
		if (PlayerPrefs.HasKey ("Control"))
		{}
		else
		{
			PlayerPrefs.SetInt ("Control",0); 
		}

		if (PlayerPrefs.HasKey ("Sound"))
		{}
		else
		{
			PlayerPrefs.SetInt ("Sound",0);
		}

		if (PlayerPrefs.HasKey ("VS"))
		{}
		else
		{
			PlayerPrefs.SetInt ("VS",0);
		}

		if (PlayerPrefs.HasKey ("MS"))
		{}
		else
		{
			PlayerPrefs.SetInt ("MS",0);
		}

		if (PlayerPrefs.HasKey ("ML"))
		{}
		else
		{
			PlayerPrefs.SetInt ("ML",0);
		}


		// V1L is written as 1 whether or not the key exists, so it reads 1 after every start.
		if (PlayerPrefs.HasKey ("V1L"))
		{
			PlayerPrefs.SetInt ("V1L",1);
		}
		else
		{
			PlayerPrefs.SetInt ("V1L",1);
		}

		if (PlayerPrefs.HasKey ("V2L"))
		{}
		else
		{
			PlayerPrefs.SetInt ("V2L",0);
		}


		if (PlayerPrefs.HasKey ("V3L"))
		{}
		else
		{
			PlayerPrefs.SetInt ("V3L",0);
		}


		if (PlayerPrefs.HasKey ("V4L"))
		{}
		else
		{
			PlayerPrefs.SetInt ("V4L",0);
		}

		if (PlayerPrefs.HasKey ("V5L"))
		{}
		else
		{
			PlayerPrefs.SetInt ("V5L",0);
		}

		if (PlayerPrefs.HasKey ("V6L"))
		{}
		else
		{
			PlayerPrefs.SetInt ("V6L",0);
		}
		if (PlayerPrefs.HasKey ("Mission"))
		{}
		else
		{
			PlayerPrefs.SetInt ("Mission",0);
		}
		if (PlayerPrefs.HasKey ("PlayerCoins"))
		{}
		else
		{
			PlayerPrefs.SetInt ("PlayerCoins",0);
		}
	}

	void Update () {
		if (PlayBuySound) {
			PlayBuySound = false;
			OnBuySound ();
		}
	}

	public void DisableGameObject(GameObject Target)
	{
		Target.SetActive (false);
	}
	public void EnableGameObject(GameObject Target)
	{
		Target.SetActive (true);
	}

	public void OnClickExit()
	{
		Exit.SetActive (true);
	}		

	public void OnClickSetting()
	{
		Setting.SetActive (true);
	}

	public void OnClickMoreGames()
	{
	}	
	public void OnClickRatesUs()
	{
	}


	public void OnClickYes()
	{
		Application.Quit();
	}


	//Music Code
	public void OnBtnClickSound(){
		// Both sounds share the single AudioSource, so starting one cuts off any clip already
		// playing.
		AS.clip = ACC [0];
		AS.Play ();

	}

	public void OnBuySound(){
		AS.clip = ACC [1];
		AS.Play ();

	}

}
