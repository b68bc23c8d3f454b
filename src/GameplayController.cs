/*
 * Runs one mission of the horse gameplay scene. Start reads the mission index "MS" from
 * PlayerPrefs, moves the horse to a random spot and shows either an intro video or the
 * instructions, then shows the rest after seven seconds. The countdown starts only once
 * SetActiveFalse dismisses an instruction panel. Update then counts the timer down and fails the
 * mission at zero. Other scripts report completion and arrival through the static CompleteTriger
 * and Reachedtrigger flags, which Update reads and clears. UI buttons pause, resume, restart, go
 * to the next mission, and set the horse's run or walk speed through the mission helper that
 * matches the mission group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using MalbersAnimations.HAP;

    public class GameplayController : MonoBehaviour {

        public GameObject Player, Horse1, HorseAndCart, PausePanal, MissionCompletePanal, MissionFailedPanal, GamePlay, LoadingPanal, InstructionsPanal, ReachedPanal;
        public PullingHorses SingleHorse;
        public GameObject FirstVideo;
        public Slider PlayerSlider;
        public GameObject HorseObj;
        float CurrentMissionTime;
        public float[] MissionTime;
        int CurrentMission;
        int SelectedHorse;
        public Text TimeTXT;
        /// <summary>
        /// Static, so any script can raise it without a reference. Update clears it and calls
        /// MissionCompleteFun once for each raise.
        /// </summary>
        public static bool CompleteTriger = false;
        public GameObject[] Instructions;
        public GameObject[] HorsePositions;
        bool MissionCompleteFlag;
        bool TimeStartNow;
    public static bool Reachedtrigger;
    public GameObject GrassObj;
    public MissionHandler CatchingMission;
    public ArrowHelper FarmMission;
    /// <summary>
    /// Makes sure the timeout calls MissionFailedFun only once, because Update keeps hitting the
    /// expired branch on every later frame.
    /// </summary>
    bool GameOver;

        IEnumerator Start()
        {
        TimeStartNow = false;

        GameOver = false;

        // Random.Range with ints excludes the upper bound, so only HorsePositions entries 0 to 3
        // are ever picked.
        HorseObj.transform.position = HorsePositions[Random.Range(0, 4)].transform.position;

        // A missing key gives 0. The value indexes both MissionTime and Instructions, so each
        // array needs an entry at this index.
        CurrentMission = PlayerPrefs.GetInt("MS");

        CurrentMissionTime = MissionTime[CurrentMission];

        print(CurrentMission);

        // The "00" format rounds, so 45.7 seconds shows as "46".
        TimeTXT.text = CurrentMissionTime.ToString("00");

        SelectedHorse = PlayerPrefs.GetInt("VS");

        MissionCompleteFlag = false;

        // Missions 0, 1, 5, 6, 7 and 9 play the intro video first. Missions 2, 3, 4 and 8 hide the
        // slider and show the horse-and-cart with its instructions right away.
        if(CurrentMission == 0)
        {
            FirstVideo.SetActive(true);
        }
        else if(CurrentMission == 1)
        {
            FirstVideo.SetActive(true);
        }
        else if(CurrentMission == 2)
        {
            PlayerSlider.gameObject.SetActive(false);

            
            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);

            HorseAndCart.SetActive(true);
        }
        else if(CurrentMission == 3)
        {
            PlayerSlider.gameObject.SetActive(false);

            HorseAndCart.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);

            
        }
        else if (CurrentMission == 4)
        {
            PlayerSlider.gameObject.SetActive(false);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);

            HorseAndCart.SetActive(true);
        }
        else if(CurrentMission == 5)
        {
            FirstVideo.SetActive(true);
        }
        else if (CurrentMission == 6)
        {
            FirstVideo.SetActive(true);
        }
        else if (CurrentMission == 7)
        {
            FirstVideo.SetActive(true);
        }
        else if (CurrentMission == 8)
        {
            PlayerSlider.gameObject.SetActive(false);

            HorseAndCart.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);


        }
        else if(CurrentMission == 9)
        {
            FirstVideo.SetActive(true);
        }


        // WaitForSeconds uses scaled time, so pausing during the intro delays it.
        yield return new WaitForSeconds(7);

        FirstVideo.SetActive(false);



        // After the video, the video missions turn on Horse1 and their instructions. The cart
        // missions already showed theirs, so their branches are empty.
        if(CurrentMission == 0)
        {
            Horse1.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);
        }
        else if(CurrentMission == 1)
        {
            Horse1.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);
        }
        else if (CurrentMission == 2)
        {
            
        }
        else if (CurrentMission == 3)
        {
        }
        else if (CurrentMission == 4)
        {
        }
        else if (CurrentMission == 5)
        {
            Horse1.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);
        }
        else if (CurrentMission == 6)
        {
            Horse1.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);
        }
        else if (CurrentMission == 7)
        {
            Horse1.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);
        }
        else if (CurrentMission == 8)
        {
        }
        else if(CurrentMission == 9)
        {
            Horse1.SetActive(true);

            InstructionsPanal.SetActive(true);

            Instructions[CurrentMission].SetActive(true);
        }

        print("Runn away");

        }

    private void Update()
    {
        if (TimeStartNow)
        {
            if (CurrentMissionTime > 0)
            {

                CurrentMissionTime -= Time.deltaTime;

                TimeTXT.text = CurrentMissionTime.ToString("00");
            }
            else
            {

                if (!GameOver)
                {
                    GameOver = true;
                    MissionFailedFun();
                }
            }
        }

        // The flag is cleared before the handler runs, so each raise leads to exactly one call.
        if (CompleteTriger)
        {

            CompleteTriger = false;

            MissionCompleteFun();
        }

        if (Reachedtrigger)
        {

            Reachedtrigger = false;

            Destinationreached();
        }
    }

    public void Destinationreached()
    {

        ReachedPanal.SetActive(true);

        
    }

    /// <summary>
    /// Button handler for the reached panel: it hides the panel and turns on GrassObj.
    /// </summary>
    public void CloseReached()
    {

        ReachedPanal.SetActive(false);

        GrassObj.SetActive(true);
    }

    /// <summary>
    /// Pausing uses a tiny non-zero time scale, disables the horse controller and mutes audio.
    /// OnClickResume undoes each of these.
    /// </summary>
    public void OnClickPause(){

        SingleHorse.enabled = false;

        ConsoliAds.Instance.ShowInterstitial(1);

        PausePanal.SetActive (true);

        Time.timeScale = 0.00001f;

        AudioListener.volume = 0.0f;

    }

    public void OnClickResume(){

        SingleHorse.enabled = true;

        PausePanal.SetActive (false);

        Time.timeScale = 1f;

        AudioListener.volume = 1.0f;
    }


    /// <summary>
    /// LoadScene finishes loading on the next frame, so the time scale, the volume and the loading
    /// panel all take effect first.
    /// </summary>
    public void OnclickRestart(){

        SceneManager.LoadScene (1);

        Time.timeScale = 1f;

        AudioListener.volume = 1.0f;

        LoadingPanal.SetActive(true);

    }

    public void OnclickMainMenu(){

        ConsoliAds.Instance.ShowInterstitial(2);

        SceneManager.LoadScene (0);

        Time.timeScale = 1f;

        AudioListener.volume = 1.0f;

        LoadingPanal.SetActive(true);

    }

    /// <summary>
    /// Saves the next index under "MS" and reloads scene 1, whose Start reads it again.
    /// </summary>
    public void OnclickNext(){

        Time.timeScale = 1f;

        CurrentMission++;

        PlayerPrefs.SetInt("MS", CurrentMission);

        LoadingPanal.SetActive(true);

        SceneManager.LoadScene (1);

    }

    /// <summary>
    /// Counts as completion only when the value is exactly 100. MissionCompleteFlag stops repeated
    /// change events from completing again.
    /// </summary>
    public void OnSliderChange(){

        if (PlayerSlider.value == 100 && !MissionCompleteFlag) {

            MissionCompleteFun ();
            MissionCompleteFlag = true;
        }

    }

    public void OnclickRun(){

        // Missions fall into the same two groups as in Start: catching (0, 1, 5, 6, 7, 9) and cart
        // (2, 3, 4, 8). Any other index changes nothing.
        if(CurrentMission == 0 || CurrentMission == 1 || CurrentMission == 5 || CurrentMission == 6 || CurrentMission == 7 || CurrentMission == 9)
        {
            CatchingMission.HorseAnimal.Speed3 = true;
        }
        else if(CurrentMission == 2 || CurrentMission == 3 || CurrentMission == 4 || CurrentMission == 8)
        {
            FarmMission.HorseAnimal.Speed3 = true;
        }


    }

    public void OnclickWalk(){

        if (CurrentMission == 0 || CurrentMission == 1 || CurrentMission == 5 || CurrentMission == 6 || CurrentMission == 7 || CurrentMission == 9)
        {
            CatchingMission.HorseAnimal.Speed2 = true;
        }
        else if (CurrentMission == 2 || CurrentMission == 3 || CurrentMission == 4 || CurrentMission == 8)
        {
            FarmMission.HorseAnimal.Speed2 = true;
        }
    }

    /// <summary>
    /// Stops time completely with a scale of 0. Only scene loads or resume reset it.
    /// </summary>
    public void MissionFailedFun(){

        ConsoliAds.Instance.ShowInterstitial(1);

        MissionFailedPanal.SetActive (true);

        Time.timeScale = 0f;
    }

    public void MissionCompleteFun(){

        ConsoliAds.Instance.ShowInterstitial(1);

        // Progress only goes up: finishing mission 3 stores 4, unless "Mission" already holds a
        // higher value.
        if (CurrentMission + 1 > PlayerPrefs.GetInt ("Mission")) {
            PlayerPrefs.SetInt ("Mission", CurrentMission + 1);
        }


        int TotalCoins = PlayerPrefs.GetInt ("PlayerCoins");

        // Every completion adds a flat 5000 coins.
        TotalCoins += 5000;

        PlayerPrefs.SetInt ("PlayerCoins", TotalCoins);

        MissionCompletePanal.SetActive (true);

        Time.timeScale = 0f;

    }

    /// <summary>
    /// Called when an instruction panel is dismissed. It hides the given object and the panel, then
    /// lets Update start the countdown.
    /// </summary>
    public void SetActiveFalse(GameObject Obj)
    {
        Obj.SetActive(false);

        InstructionsPanal.SetActive(false);

        TimeStartNow = true;

    }

    /// <summary>
    /// Sets the virtual vertical axis to full forward, as if forward were held.
    /// </summary>
    public void SetVerticalAxis(){

        CrossPlatformInputManager.SetAxis("Vertical", 1f);
    }
    }
