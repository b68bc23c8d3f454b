/*
 * Drives a level-select screen of twenty mission buttons split over two panels of ten. When the
 * screen is enabled it fades out a black overlay, shows the coin total from the PlayerPrefs key
 * PlayerCoins and tweens the buttons' scale. At start, after a short delay, it disables the
 * buttons above the mission index stored under Mission. The right and left handlers swap panels
 * and tween the matching half of the buttons into view, while Next and Back fade the overlay in
 * and switch to another screen object. Choosing a mission stores its index under MS and loads
 * build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    /// <summary>
    /// Current is this screen, and Next and Back are the screens that OnClickNext and OnClickBack
    /// turn on after hiding it. BlackScreen is faded in when leaving and faded out on enable.
    /// </summary>
    public GameObject Current, Next, Back, BlackScreen, loading, Panel1, Panel2;
    /// <summary>
    /// The code reads this array by fixed indices from 0 to 19, with 0 to 9 on Panel1 and 10 to 19
    /// on Panel2, so it needs at least twenty entries.
    /// </summary>
    public GameObject[] Buttons;

    private int PlayerCoin; public Text userCoin;

    private int missionUnlocked;

    void OnEnable()
    {

        // The overlay is deactivated only after its 0.25 second fade to transparent, so the Invoke
        // delay must stay equal to the tween time.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f); Invoke("DisableBlackScreen", 0.25f);

        // A missing PlayerCoins key reads as 0.
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins"); userCoin.text = PlayerCoin.ToString();

        for (int i = 0; i < Buttons.Length ; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0, 0, 0), 0.2f);
        }

        for (int i = 0; i < Buttons.Length ; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1, 1, 1), 0.2f);
        }


    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }
	// Use this for initialization
	IEnumerator Start () {

        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins"); userCoin.text = PlayerCoin.ToString();

        missionUnlocked = PlayerPrefs.GetInt("Mission"); 

        // Waits 0.2 seconds, the length of the scale tweens started in OnEnable, before changing
        // the buttons.
        yield return new WaitForSeconds(.2f);

        // Example: with Mission = 3, the Button component is disabled on indices 19 down to 4, and
        // indices 0 to 3 stay clickable. A missing key gives 0, which leaves only the first
        // mission open.
        for (int i = 19; i > missionUnlocked; i--)
        {
            Buttons[i].GetComponent<Button>().enabled = false;
        }

        // Hides the second child of each open button, which covers indices 0 through
        // missionUnlocked.
        for (int i = 0; i < missionUnlocked + 1; i++)
        {
            Buttons[i].transform.GetChild(1).gameObject.SetActive(false);
        }


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickNext(){

		Current.SetActive (false);
		BlackScreen.SetActive(true);
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(),1, 0.25f);
		Next.SetActive (true);
	}
	public void OnClickBack(){
		
		Current.SetActive (false);
		BlackScreen.SetActive(true);
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
		Back.SetActive (true);
	}
    public void OnClickRight()
    {
        Panel1.SetActive(false); 

        // All twenty buttons are shrunk, not only Panel1's, and then only indices 10 to 19 are
        // grown back.
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0, 0, 0), 0.2f);
        }

        Panel2.SetActive(true);

        for (int i = 10; i < 20; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1, 1, 1), 0.2f);
        }
    }

    public void OnClickLeft()
    {
        Panel2.SetActive(false); 

        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0, 0, 0), 0.2f);
        }

        Panel1.SetActive(true);

        for (int i = 0; i < 10; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1, 1, 1), 0.2f);
        }
    }

    /// <summary>
    /// Only the strings "0" to "19" match. Any other value does nothing, and the loading object is
    /// not shown.
    /// </summary>
    public void OnClickPlayMission(string mission)
    {
        if (mission == "0")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 0); SceneManager.LoadScene(1);
        }
        else if (mission == "1")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 1); SceneManager.LoadScene(1);
        }
        else if (mission == "2")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 2); SceneManager.LoadScene(1);
        }
        else if (mission == "3")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 3); SceneManager.LoadScene(1);
        }
        else if (mission == "4")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 4); SceneManager.LoadScene(1);
        }
        else if (mission == "5")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 5); SceneManager.LoadScene(1);
        }
        else if (mission == "6")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 6); SceneManager.LoadScene(1);
        }
        else if (mission == "7")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 7); SceneManager.LoadScene(1);
        }
        else if (mission == "8")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 8); SceneManager.LoadScene(1);
        }
        else if (mission == "9")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 9); SceneManager.LoadScene(1);
        }
        else if (mission == "10")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 10); SceneManager.LoadScene(1);
        }
        else if (mission == "11")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 11); SceneManager.LoadScene(1);
        }
        else if (mission == "12")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 12); SceneManager.LoadScene(1);
        }
        else if (mission == "13")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 13); SceneManager.LoadScene(1);
        }
        else if (mission == "14")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 14); SceneManager.LoadScene(1);
        }
        else if (mission == "15")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 15); SceneManager.LoadScene(1);
        }
        else if (mission == "16")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 16); SceneManager.LoadScene(1);
        }
        else if (mission == "17")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 17); SceneManager.LoadScene(1);
        }
        else if (mission == "18")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 18); SceneManager.LoadScene(1);
        }
        else if (mission == "19")
        {
            loading.SetActive(true);
            PlayerPrefs.SetInt("MS", 19); SceneManager.LoadScene(1);
        }

    }
}
