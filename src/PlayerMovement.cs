/*
 * Turns one swipe into a single throw of this ball and then tracks the ball. Falling below y -10
 * removes it, asks for a new ball, and ends the game if it never passed the net. A scored ball
 * that reaches y 0.25 without touching a collider is reported as perfect.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {
	public Vector2 startPos, direction;
	public bool directionChosen,played,passed,perfect, touched;
	float force = 50f;
	public GameObject trail;
	public InputField forceOnBall;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (!GameManagerScript.gameover) {
			if (Input.touchCount > 0) {
								// played becomes true at launch, so later touches are ignored for
								// this ball.
								if (!played) {
										Touch touch = Input.GetTouch (0);
										switch (touch.phase) {
										case TouchPhase.Began:
												startPos = touch.position;
												directionChosen = false;
												break;

										case TouchPhase.Moved:
												direction = touch.position - startPos;
												if (direction.x > -10f && direction.x < 10f) {
														direction.x = 0f;
												}
												// Only the vertical part survives, clamped to 0..12:
												// a 30 pixel upward swipe gives (0, 12), which times
												// force 50 is a push of 600 upward, and a downward
												// swipe gives no push.
												direction = new Vector2 (0f, Mathf.Clamp (direction.y, 0f, 12f));

												break;
										case TouchPhase.Ended:
												directionChosen = true;
												break;
										}
								}
						}
						if (directionChosen) {
								played = true;
								GetComponent<Rigidbody2D> ().AddForce (direction * force);
								GetComponent<Rigidbody2D> ().gravityScale = 1f;
								directionChosen = false;
								played = true;
						}
				}

				if (this.transform.position.y < -10f) {
						if (!passed)
								GameManagerScript.gameover = true;
						GameManagerScript.sendNewBall = true;
						Destroy (this.gameObject);
				}


		if (!touched) {
			if(transform.position.y<0.25f && passed)
			{
				touched = true;
				GameManagerScript.isPerfect = true;
			}
		}



		
	}
	/// <summary>
	/// Any collision marks the ball as touched, which rules out a perfect for it.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{
		touched = true;
			
	}
}
