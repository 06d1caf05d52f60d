/*
 * Switches an in-game overlay between a standard panel, a pause panel and a settings panel. The
 * panel being opened plays popUp while the one it replaces plays closeAnim. Both player objects
 * are active only after closedClicked brings back the standard panel. The class also reloads the
 * current scene, returns to StartScene and sets graphics quality.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class UIManager : MonoBehaviour {
	/// <summary>
	/// Static and shared by every instance, and every panel handler dereferences them, so they must
	/// be assigned before any handler runs.
	/// </summary>
	public static GameObject player1,player2;
	public GameObject pause;
	public GameObject standart;
	public GameObject settings;
	public void closedClicked()
	{

		player1.SetActive (true);
		player2.SetActive (true);
		standart.SetActive(true);
		standart.GetComponent<Animation> ().Play ("popUp");  
		pause.GetComponent<Animation> ().Play ("closeAnim");  
	}
	public void pauseClick()
	{
		player1.SetActive (false);
		player2.SetActive (false);
		pause.SetActive(true);
		pause.GetComponent<Animation> ().Play ("popUp");  
		standart.GetComponent<Animation> ().Play ("closeAnim");      
	}
	public void settingClick()
	{
		player1.SetActive (false);
		player2.SetActive (false);
		pause.SetActive (false);
		settings.SetActive(true);
		settings.GetComponent<Animation> ().Play ("popUp");  
		pause.GetComponent<Animation> ().Play ("closeAnim");  
	}

	public void settingCloseClick()
	{
		player1.SetActive (false);
		player2.SetActive (false);
		pause.SetActive(true);
		settings.GetComponent<Animation> ().Play ("closeAnim");  
		pause.GetComponent<Animation> ().Play ("popUp");  
	}

	public void homeClicked () {
		Application.LoadLevel ("StartScene");
	}

	public void restartClicked() {		
		// Reloads whichever level is loaded now by its name.
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void setGraphicQuality(int i)
	{
		// The index selects one of the project's configured quality levels.
		QualitySettings.SetQualityLevel(i);
	}

}
