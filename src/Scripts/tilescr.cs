/*
 * Each tile destroys its object once it is 20 units behind the player, when the player sits at y =
 * -1, or when stat.DeathTime is set; basetile never does.
 */
using UnityEngine;

public class tilescr : MonoBehaviour {

	bool enablechecking=true;
	// Use this for initialization
	void Start () {
		if (this.gameObject.name == "basetile") {
			enablechecking = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (enablechecking) {
			if (stat.lindamodel) {
				if ((this.gameObject.transform.position.z <= stat.lindamodel.transform.position.z-20)
					||stat.lindamodel.transform.position.y==-1f) {
					deleteme ();
				}
			}
		}

		if (enablechecking) {
			if (stat.DeathTime) {
				deleteme ();
			}
		}
	}
	public void deleteme(){
		Destroy (this.gameObject);
	}
}
