/*
 * Runs one round of the game by polling, each frame, static flags that the ball and net scripts
 * set: it spawns a replacement ball, flashes the perfect text for two seconds, and on game over
 * runs the end-of-round routine once. Static fields survive a scene reload, so Start resets the
 * per-round ones while timesPlayed keeps counting restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour {

	GameObject player;
	public GameObject redNet;
	public GameObject gameOverPanel, HintText, perfectTxt;
	public static bool sendNewBall;
	public static bool gameover;
	public static bool isPerfect;
	public static int score;
	public static int timesPlayed;
	public Text scoreTxt, bestTxt;
	bool gameovercalled;
	int HS;
	void Start () {

		AdmobAd.Instance ().LoadInterstitialAd (true);
		HS = PlayerPrefs.GetInt ("HS", 1);
		if (timesPlayed > 0) {
			HintText.SetActive(false);
		}

		sendNewBall = false;
		score = 0;
		gameover = false;
		player = GameObject.Find ("Basketball");
		redNet = GameObject.Find ("BasketballRedNet");
	}
	
	// Update is called once per frame
	void Update () {
		scoreTxt.text = "Score : " + score;
		if (!gameover) {
			if (Input.touchCount > 0) {
				HintText.SetActive(false);
			}
			if(player)
			{
				// Above y 3.45 the ball is drawn behind the red net, which stays shown until the
				// ball drops below 0.25.
				if(player.transform.position.y>3.45f)
				{
					player.GetComponent<Renderer>().sortingOrder = 0;
					redNet.SetActive(true);
				}
				else if(player.transform.position.y<0.25f)
				{
					redNet.SetActive(false);
				}
			}
			if(sendNewBall)
			{
				sendNewBall = false;
				player = (GameObject)Instantiate(Resources.Load("Basketball"));
				player.transform.position = new Vector3(0f,-3.7f,0f);
				player.transform.rotation = Quaternion.identity;
			}
			if(isPerfect)
			{
				Debug.Log ("hereeee");
				isPerfect = false;
				perfectTxt.SetActive(true);
				Invoke("SetPerfectFalse",2f);
			}
		} else {
			// gameovercalled stops the end-of-round routine from running again on every later
			// frame while gameover stays true.
			if(!gameovercalled)
			{
				gameovercalled = true;
				GAMEOVERFUNC();
			}
		}
	}
	void SetPerfectFalse()
	{
		perfectTxt.SetActive(false);
	}

	void GAMEOVERFUNC()
	{
		// An interstitial is shown when the restart count is even, for example on the first round
		// (0) and the third (2), and then another is loaded.
		if (timesPlayed % 2 == 0) {
			AdmobAd.Instance ().ShowInterstitialAd ();
			AdmobAd.Instance ().LoadInterstitialAd (true);
		}
		if (score > HS) {
			HS = score;
			PlayerPrefs.SetInt("HS",score);
		}
			
		bestTxt.text = "Best : " + HS;
		gameOverPanel.SetActive(true);
	}

}
