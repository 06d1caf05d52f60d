/*
 * Tracks hits on a breakable wood block and swaps damage materials as lives drop. When the block
 * is destroyed, it spawns a particle effect at its position and clears its matchfield cell.
 */
using UnityEngine;

public class Wood : MonoBehaviour {

	public int lives;
	public int positionInMatchfieldX;
	public int positionInMatchfieldZ;

	public Material damage1,damage2;

	public ParticleSystem woodDestroyEffect;




	/// <summary>
	/// Materials change only on exact values: starting from 3, a hit of 2 lands on 1 and shows
	/// damage2 directly.
	/// </summary>
	public void reduceLive(int i){
		lives=lives - i;
		if (lives == 2) {
			GetComponent<Renderer>().material = damage1;
		}
		if (lives == 1) {
			GetComponent<Renderer>().material = damage2;
		}
		if (lives <= 0) {
			Destroy (gameObject);
		}
	}


	// Use this for initialization
	void Start () {
		



	}
	
	// Update is called once per frame
	void Update () {



	}
	public void OnDestroy(){

		GetComponent<MeshRenderer>().enabled = false;
		ParticleSystem particle = Instantiate (woodDestroyEffect);
		particle.transform.position = transform.position;
		 
		// Marks this block's grid cell as empty again.
		SceneCreator.matchfield[positionInMatchfieldX][positionInMatchfieldZ]=0;

	}


}
