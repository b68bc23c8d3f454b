/*
 * Keeps an arrow at the rider and points it at a target. When this object comes within 5 units of
 * that target, reaching home flags completion, and reaching any other target flags it and
 * retargets home.
 */
using UnityEngine;

public class ArrowHelper : MonoBehaviour {

	public GameObject ArrowObj, 
	EnemyHorse ,
	Rider, 
	HomePosition;

	bool MissionComplete = false;

	public 	GameObject[] Destinations;

	public MalbersAnimations.Animal HorseAnimal;

	public GameObject GrassBale;
	void Start () 
	{
		// Integer Range excludes the maximum, so only Destinations[0] or Destinations[1] is
		// picked.
		EnemyHorse = Destinations [Random.Range (0, 2)];
	}	
	void Update () 
	{
		ArrowObj.transform.LookAt (EnemyHorse.transform);
		ArrowObj.transform.position = Rider.transform.position;
		if (Vector3.Distance(transform.position,EnemyHorse.transform.position)<5 && !MissionComplete)
		{
			if (EnemyHorse.name == "Home Position") 
			{
				print ("Complete");
				MissionComplete = true;
				GameplayController.CompleteTriger = true;
			} 
			else 
			{
				GameplayController.Reachedtrigger = true;
				MissionComplete = true;
				// Clearing MissionComplete here lets the home leg trigger later.
				OnResetDestination ();
			}
		}
	}

	public void OnResetDestination()
	{
		EnemyHorse = HomePosition;
		MissionComplete = false;
	}

}
