/*
 * Sets this object's Text to the active scene name with a space inserted after its fifth
 * character.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelStartUIButtonController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Text levelStartPlayButtonText = gameObject.GetComponent<Text> ();
		levelStartPlayButtonText.text = SceneController.GetActiveSceneName ().Insert (5, " ");
	}
	

}
