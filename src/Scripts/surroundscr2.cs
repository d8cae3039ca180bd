using UnityEngine;

public class surroundscr2 : MonoBehaviour {

	public camscript cscr;
	float ya;
	float sy=-180f;
	// Use this for initialization
	void Start () {
		sy = Random.Range(0,360)-180;
		// Starting angle is offset by -180 and it turns twice as fast as surroundscr.
		this.gameObject.transform.eulerAngles = new Vector3 (270 , sy - ya, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (cscr.scene == 2) {
			ya += 0.06f;
			this.gameObject.transform.eulerAngles = new Vector3 (270 , sy - ya, 0);
		}
	}
}
