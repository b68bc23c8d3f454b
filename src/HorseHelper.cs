/*
 * Empty behaviour whose trigger callback receives collider entries but does nothing with them.
 */
using UnityEngine;

public class HorseHelper : MonoBehaviour {

	void Start () {
		
	}
	
	
	void Update () {
		
	}

    void OnTriggerEnter (Collider Col){

        
    }
}
