/*
 * Gives both horse renderers the same randomly chosen texture at start.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour {

	public SkinnedMeshRenderer CatchingHorse;
	public SkinnedMeshRenderer AnimationHorse;
	public Texture[] HorseTextures;

	int index;
	void Start () 
	{
		// Integer Range excludes the maximum, so this yields 0, 1 or 2, and HorseTextures needs at
		// least three entries.
		index = Random.Range (0, 3);
		print (index);
		CatchingHorse.material.mainTexture = HorseTextures [index];
		AnimationHorse.material.mainTexture = HorseTextures [index];
	}
	
	void Update () 
	{
	
	} 
}
