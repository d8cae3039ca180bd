using UnityEngine;

public class surroundscr : MonoBehaviour {

	public camscript cscr;
	float ya;
	float sy=-180f;
	// Use this for initialization
	void Start () {
		sy = Random.Range (0, 360);
		// Random starting angle. In scene 2 it turns 0.03 degrees per frame, so the rate follows
		// the frame rate.
		this.gameObject.transform.eulerAngles = new Vector3 (270 , sy - ya, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (cscr.scene == 2) {
			ya += 0.03f;
			this.gameObject.transform.eulerAngles = new Vector3 (270 , sy - ya, 0);
		}
	}
}
