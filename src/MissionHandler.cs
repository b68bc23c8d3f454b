using UnityEngine;

/// <summary>
/// The catching mission's horse, which GameplayController's run and walk buttons drive.
/// </summary>
public class MissionHandler : MonoBehaviour {

	public MalbersAnimations.Animal HorseAnimal;
}
