using UnityEngine;

public class HeartSpawner : MonoBehaviour {

    public GameObject HeartPrefab;
    GameObject Heart;
    public GameObject[] HeartPositions;
    public VehicalSelection HorseSelection;
    /// <summary>
    /// While true, further taps spawn nothing until reset runs one second later.
    /// </summary>
    bool timer;

	void Start () {
        timer = false;
    }
	
	
	void Update () {
		
	}

    public void OnMouseDownHeart()
    {
        if (!timer)
        {

            // BusNumber picks a block of four positions. 0 uses entries 0–3 and 4 uses 16–19, so
            // HeartPositions needs 20 entries.
            if (HorseSelection.BusNumber == 0)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[Random.Range(0,4)].transform.position, HeartPositions[Random.Range(0, 4)].transform.rotation).gameObject;
            }
            else if(HorseSelection.BusNumber == 1)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[Random.Range(4, 8)].transform.position, HeartPositions[Random.Range(4, 8)].transform.rotation).gameObject;
            }
            else if(HorseSelection.BusNumber == 2)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[Random.Range(8, 12)].transform.position, HeartPositions[Random.Range(8, 12)].transform.rotation).gameObject;
            }
            else if (HorseSelection.BusNumber == 3)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[Random.Range(12, 16)].transform.position, HeartPositions[Random.Range(12, 16)].transform.rotation).gameObject;
            }

            else if (HorseSelection.BusNumber == 4)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[Random.Range(16, 20)].transform.position, HeartPositions[Random.Range(16, 20)].transform.rotation).gameObject;
            }

            timer = true;

            HorseSelection.OnclickLove();

            // Invoked by name, so renaming reset breaks the cooldown.
            Invoke("reset", 1.0f);

        }
    }

    public void reset()
    {
        timer = false;
    }

}
