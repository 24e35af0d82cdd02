/*
 * Scores a ball the first time it enters this trigger, using the ball's passed flag to block a
 * second count, shows a +1 marker for two seconds and may speed up the net.
 */
using UnityEngine;

public class NetCode : MonoBehaviour {

	public GameObject plusOne;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player" && !other.gameObject.GetComponent<PlayerMovement> ().passed) {
						other.gameObject.GetComponent<PlayerMovement> ().passed = true;
						GameManagerScript.score++;
						plusOne.SetActive (true);
						Invoke ("SetFalse", 2f);
						// Speed rises at scores 5, 10, 15, 20 and 25, which is five steps of
						// 0.002.
						if (GameManagerScript.score % 5 == 0 && GameManagerScript.score < 30) {
								NetMovementScript.speed += 0.002f;
						}

				}
	}

	void SetFalse()
	{
		plusOne.SetActive (false);
	}
}
