/*
 * When the heart is clicked, spawns a heart prefab at one of four random spots for the selected
 * horse and calls the selection's love handler. Further clicks are then ignored for one second,
 * until reset clears the cooldown.
 */
using UnityEngine;

public class HeartSpawner : MonoBehaviour {

    public GameObject HeartPrefab;
    GameObject Heart;
    public GameObject[] HeartPositions;
    public VehicalSelection HorseSelection;
    bool coolingDown;

	void Start () {
        coolingDown = false;
    }
	
	
	void Update () {
		
	}

    public void OnMouseDownHeart()
    {
        if (!coolingDown)
        {
            // One of the four points gives both the heart's position and its rotation.
            int point = Random.Range(0, 4);

            // HeartPositions holds four spots per horse, in order. For example, BusNumber 2 with
            // point 3 uses index 11. Any other BusNumber spawns nothing but still calls the love
            // handler and starts the cooldown.
            if (HorseSelection.BusNumber == 0)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[point].transform.position, HeartPositions[point].transform.rotation);
            }
            else if(HorseSelection.BusNumber == 1)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[4 + point].transform.position, HeartPositions[4 + point].transform.rotation);
            }
            else if(HorseSelection.BusNumber == 2)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[8 + point].transform.position, HeartPositions[8 + point].transform.rotation);
            }
            else if (HorseSelection.BusNumber == 3)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[12 + point].transform.position, HeartPositions[12 + point].transform.rotation);
            }

            else if (HorseSelection.BusNumber == 4)
            {

                Heart = Instantiate(HeartPrefab, HeartPositions[16 + point].transform.position, HeartPositions[16 + point].transform.rotation);
            }

            coolingDown = true;

            HorseSelection.OnclickLove();

            // Invoke finds reset by its name, so renaming that method would keep the cooldown from
            // ever ending.
            Invoke("reset", 1.0f);

        }
    }

    public void reset()
    {
        coolingDown = false;
    }

}
