/*
 * Switches between UI panels. Enabling this panel fades a black overlay out. Next fades the
 * overlay in, shows the next panel, glides the main camera to a target pose over one second, then
 * hides the current panel.
 */
using UnityEngine;

public class PanalController : MonoBehaviour {

    
	public GameObject Current;
	public GameObject Next;
	public GameObject Back;
	public GameObject BlackScreen;
	public GameObject MainCamera;
	public GameObject CameraPsition;
	private void OnEnable()
	{

		// Invoke runs on scaled time, so normal speed is restored before the overlay shutdown is
		// scheduled.
		Time.timeScale = 1;
		LeanTween.alpha (BlackScreen.GetComponent<RectTransform> (), 0, .25f);
		// The delay matches the 0.25 s fade, so the overlay is deactivated only once it is fully
		// transparent.
		Invoke ("DisableBlackScreen", 0.25f);
	}
	void DisableBlackScreen()
	{
		BlackScreen.SetActive (false);
	}
	// Use this for initialization
	void Start () 
	{
        ConsoliAds.Instance.initialize(true);
    }
	// Update is called once per frame
	void Update () {

	}

	public void OnClickNext()
	{

        ConsoliAds.Instance.ShowInterstitial(0);
        BlackScreen.SetActive (true);
		LeanTween.alpha (BlackScreen.GetComponent<RectTransform> (), 1, .25f);
		Next.SetActive (true);
		LeanTween.move (MainCamera, CameraPsition.transform.position, 1);
		LeanTween.rotate (MainCamera, CameraPsition.transform.rotation.eulerAngles, 1);
		Invoke ("DisableCurrent",0.1f);
	}

	public void DisableCurrent()
	{
		Current.SetActive (false);
	}

	public void OnClickBack()
	{
		
	}
	public void OnClickExit()
	{
	}	
	public void OnSetting()
	{		
	}
	public void OnClickMoreGames()
	{
	}
	public void OnClickRatesUs()
	{
	}
}
