/*
 * Runs a vehicle picker that steps a camera between display points indexed 0 to 4 by BusNumber and
 * tracks which vehicles are bought. Each step tweens MainCamera to Busues[BusNumber] over one
 * second and rebuilds the PlayerPrefs key "V"+n+"L". It then shows Lock and UnlockBtn when that
 * key reads 0 and writes the price from VehicalPrices. OnclickBuy spends PlayerCoins and sets the
 * key to 1, and OnClickNext saves the chosen index under VS. The horse buttons fire Animator
 * triggers on Horses[BusNumber], so Horses must line up index for index with Busues.
 */
using UnityEngine;
using UnityEngine.UI;


public class VehicalSelection : MonoBehaviour {

    /// <summary>
    /// Current is hidden and Next or Back is shown when leaving. BlackScreen fades in on leaving
    /// and out on enable, and insufficent is shown when a purchase cannot be afforded.
    /// </summary>
    public GameObject Current, Next, Back, BlackScreen, insufficent;
    public GameObject[] Busues;
    public GameObject[] Horses;

    /// <summary>
    /// Index of the vehicle in view, shared by navigation, purchase, OnClickNext and the horse
    /// triggers. The step handlers only move it within 0 to 4, and its starting value is whatever
    /// the inspector holds.
    /// </summary>
    public int BusNumber;

    public float[] SpeedArr;
    public float[] ACCArr;
    public float[] HandArr;
    public float[] PowerArr;

    public Text userCoin;
    public Image Speed, Acceleration, Hand, Power;

    /// <summary>
    /// VehicalPrices[BusNumber] is both shown and charged, so the array needs an entry for every
    /// reachable index.
    /// </summary>
    public int[] VehicalPrices;
    public Text priceTxt;
    public GameObject Lock, UnlockBtn;
    private int playercoins; private bool Greater; private bool lesser;

    private bool Inc; private bool Dec;

    public GameObject LeftBtn, RightBtn;

    /// <summary>
    /// Rebuilt on every step, so for index 2 it becomes "V2L". A stored 1 means bought, and a
    /// missing key reads 0, so a vehicle counts as locked until its key is set.
    /// </summary>
    private string unlockKey = string.Empty;

    private Animator HorseAnimator;

    public GameObject MainCamera;
    public GameObject CameraPsition;  public GameObject LoveButton, EatButton, SleepButton, StandButton,LovePanal;
   void OnEnable()
    {

        // The overlay is deactivated only after its 0.25 second fade, so the Invoke delay must
        // match the tween time.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f); Invoke("DisableBlackScreen", 0.25f);
        
       

    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

	// Use this for initialization
	void Start () {

        // This value is only used for display here. OnclickBuy reads PlayerCoins again before
        // spending, so the cached value is not what gets charged.
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = playercoins.ToString();
    }
	
	// Update is called once per frame
	void Update () {
      
	}

	public void OnClickNext(){
        

        // Stores the index in view under VS before leaving the screen.
        PlayerPrefs.SetInt("VS",BusNumber);
		Current.SetActive (false);
		BlackScreen.SetActive(true);
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(),1, 0.25f);
		Next.SetActive (true);
	}

    public void OnClickBack()
    {
        // Returns the camera to CameraPsition's position and rotation over one second, the same
        // duration as the step tweens.
        LeanTween.move(MainCamera, CameraPsition.transform.position, 1);
        LeanTween.rotate(MainCamera, CameraPsition.transform.rotation.eulerAngles, 1);

        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);
    }

    public void OnClickLeft()
    {
        // At index 0 the index does not change. The camera is re-aimed at vehicle 0, the lock is
        // hidden and the price is refreshed. These handlers never reach index 5, so the branch for
        // 5 does nothing.
        if (BusNumber == 0)
        {
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);

            Lock.SetActive(false);
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 1)
        {
            // Moving from 1 to 0 hides the left arrow, and horse 0 is then shown as owned with no
            // lock check.
            BusNumber--;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            LeftBtn.SetActive(false);
            Lock.SetActive(false);
            UnlockBtn.SetActive(false);
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 2)
        {
            BusNumber--;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            if (
                   PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 3)
        {
            BusNumber--;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            if (
                   PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 4)
        {
            BusNumber--;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            // Leaving index 4 brings back the right arrow that OnClickRight hid on arriving there.
            RightBtn.SetActive(true);
            if (
                  PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 5)
        {
        }

    }

    public void OnClickRight()
    {
        if (BusNumber == 0)
        {
            // Leaving index 0 brings back the left arrow that was hidden on arriving at 0.
            LeftBtn.SetActive(true);
            BusNumber++;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            if (
               PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 1)
        {
            BusNumber++;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            if (
           PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 2)
        {
            BusNumber++;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            if (
           PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 3)
        {
            BusNumber++;
            LeanTween.move(MainCamera, Busues[BusNumber].transform.position, 1);
            LeanTween.rotate(MainCamera, Busues[BusNumber].transform.rotation.eulerAngles, 1);
            unlockKey = "V" + BusNumber + "L";
            // Index 4 is the last stop, so the right arrow is hidden. The branches for 4 and 5
            // below do nothing.
            RightBtn.SetActive(false);
            if (
           PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 4)
        {
        }
        else if (BusNumber == 5)
        {
        }
    }
    public void OnclickBuy()
    {
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        print(BusNumber);

        // Example: with 500 coins and a price of 300, 200 is stored and shown and V{n}L is set to
        // 1. With 250 coins nothing changes and insufficent appears.
        if (playercoins >= VehicalPrices[BusNumber])
        {
            playercoins -= VehicalPrices[BusNumber];
            PlayerPrefs.SetInt("PlayerCoins", playercoins);

            // The static MainUtill.PlayBuySound flag is set only on a successful purchase.
            MainUtill.PlayBuySound = true; 

            PlayerPrefs.SetInt("V" + BusNumber + "L", 1);
            userCoin.text = playercoins.ToString();

            Lock.SetActive(false);
            UnlockBtn.SetActive(false);
        }
        else
        {
            insufficent.SetActive(true);
        }
    }
    public void OnclickLovePanal()
    {

    }
    public void OnclickLove()
    {
        // The Animator is fetched from Horses[BusNumber] on each click, so the triggers act on
        // whichever vehicle is in view.
        HorseAnimator = Horses[BusNumber].GetComponent<Animator>();
        HorseAnimator.SetTrigger("love");
    }
    public void OnClickEat()
    {
        HorseAnimator = Horses[BusNumber].GetComponent<Animator>();
        // Clearing ExitEating before StartEating keeps an earlier stand press from ending the new
        // eating state as soon as it begins.
        HorseAnimator.ResetTrigger("ExitEating");
        HorseAnimator.SetTrigger("StartEating");
    }
    public void OnclickStand()
    {
        HorseAnimator = Horses[BusNumber].GetComponent<Animator>();
        // Stand fires both exit triggers, since the horse may be eating or sleeping. Whichever
        // trigger the current state does not use stays set in the Animator until eat or sleep
        // clears it.
        HorseAnimator.SetTrigger("ExitEating");
        HorseAnimator.SetTrigger("ExitSleep");
    }
    public void Onclicksleep()
    {
        HorseAnimator = Horses[BusNumber].GetComponent<Animator>();
        // Clearing ExitSleep before StartSleep works the same way for sleeping.
        HorseAnimator.ResetTrigger("ExitSleep");
        HorseAnimator.SetTrigger("StartSleep");
    }
}
