/*
 * Holds button handlers: Restart adds to the static timesPlayed, which survives the reload, and
 * then reloads the current scene, while the other two open fixed external links.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFuncs : MonoBehaviour {

	public void Restart()
	{
		GameManagerScript.timesPlayed++;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void RateUS()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.melmebex.basketball.ketchupp.arcade");
	}

	public void MoreGames()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
}
