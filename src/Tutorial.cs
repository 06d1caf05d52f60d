/*
 * Steps a tutorial scene through the panels t1 to t9. Each nextClicked call advances the shared
 * state counter, then nClicked shows the next panel with popUp and plays closeAnim on the previous
 * one. Along the way it switches demo objects such as the player, control groups and the w and s
 * objects on or off. Once past the last panel, it loads StartScene.
 */
using UnityEngine.UI;
using UnityEngine;


public class Tutorial : MonoBehaviour {

	/// <summary>
	/// Starts at 0. Only values 1 to 8 pick a panel; any other value returns to the start scene.
	/// </summary>
	private int state;

	public GameObject t1, t2, t3, t4, t5, t6, t7, t8, t9;

	public GameObject player, shooting, driving, w1, w2, w3, w4, w5, s1,s2;

	public void homeClicked () {
		Application.LoadLevel ("StartScene");
	}
	/// <summary>
	/// Increments before dispatching, so the first click shows t2.
	/// </summary>
	public void nextClicked () {
		state++;
		nClicked ();
	}


	/// <summary>
	/// Calling this directly while state is still 0 takes the else branch and leaves the tutorial
	/// at once.
	/// </summary>
	public void nClicked () {

		// Stores 1 under the key tutorial on every step, including the final one that loads
		// StartScene.
		PlayerPrefs.SetInt ("tutorial", 1);

		if (state == 1) {
			t2.active = true; 
			t2.GetComponent<Animation> ().Play ("popUp"); 
			t1.GetComponent<Animation> ().Play ("closeAnim");
		
		} else if (state == 2) {
			player.active = true; 
			shooting.active = false;
			driving.active = true;
			t3.active = true; 
			t3.GetComponent<Animation> ().Play ("popUp");
			t2.GetComponent<Animation> ().Play ("closeAnim");
		} else if (state == 3) {
			player.active = true; 
			shooting.active = true;
			driving.active = true;
			t4.active = true; 
			t4.GetComponent<Animation> ().Play ("popUp"); 
			t3.GetComponent<Animation> ().Play ("closeAnim");

		} else if (state == 4) {
			w1.active = true; 
			w2.active = true;
			w3.active = true;
			w4.active = true;
			w5.active = true;
			t5.active = true;
			t5.GetComponent<Animation> ().Play ("popUp");
			t4.GetComponent<Animation> ().Play ("closeAnim");
		} else if (state == 5) {
			s1.active = true;
			s2.active = true;
			t6.active = true;
			t6.GetComponent<Animation> ().Play ("popUp");
			t5.GetComponent<Animation> ().Play ("closeAnim");
		} else if (state == 6) {
			// Hides the player, shown since step 2, for the last three panels.
			player.active = false;
			t7.active = true;
			t7.GetComponent<Animation> ().Play ("popUp");
			t6.GetComponent<Animation> ().Play ("closeAnim");
		} else if (state == 7) {
			t8.active = true;
			t8.GetComponent<Animation> ().Play ("popUp");
			t7.GetComponent<Animation> ().Play ("closeAnim");
		}  else if (state == 8) {
			t9.active = true;
			t9.GetComponent<Animation> ().Play ("popUp");
			t8.GetComponent<Animation> ().Play ("closeAnim");
		}else {
			// Reached on the ninth click, after t9 has been shown.
			homeClicked ();

	
		}
	

}


}
