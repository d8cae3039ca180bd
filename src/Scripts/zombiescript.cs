/*
 * Moves an enemy through its animations by its z distance from the player: within 4 units at
 * ground height it attacks once, and within 1 unit it dies, spawns dps one unit higher and is
 * parked. Once 8 units behind the player it is also parked. Parking moves it to y = 1000 and
 * resets its flags instead of destroying it. Its animator speed follows the player's every frame.
 */
using UnityEngine;

public class zombiescript : MonoBehaviour {
	
	bool attacked;
	bool died;
	// Use this for initialization
	void Start () {
		attacked=false;
		died=false;
	}
	public GameObject dps;
	// Update is called once per frame
	void Update () {
		if (stat.lindamodel) {
			if (this.gameObject.transform.position.z <= stat.lindamodel.transform.position.z - 8) {
				deleteme ();
			}

			if (this.gameObject.transform.position.z <= stat.lindamodel.transform.position.z + 1) {
				// Parked objects sit at y = 1000, so this keeps them from dying again every frame.
				if (this.gameObject.transform.position.y < 100) {
					if(!died)
						die ();
				}
			}
			if (this.gameObject.transform.position.z <= stat.lindamodel.transform.position.z + 4) {
				if (this.gameObject.transform.position.y == 0) {
					if(!attacked)
						attack ();
				}
			}

			Animator animator = this.gameObject.GetComponent<Animator>();
			Animator lanim = stat.lindamodel.gameObject.GetComponent<Animator>();
			animator.speed = lanim.speed;
		}
	}
	public void attack() {
		Animator animator = this.gameObject.GetComponent<Animator>();
		if(Random.Range(0, 2)==0)
			animator.CrossFade ("actionattack1",0f);
		else
			animator.CrossFade ("actionattack2",0f);
		attacked=true;
	}
	public void die() {
		Animator animator = this.gameObject.GetComponent<Animator>();
		if(Random.Range(0, 2)==0)
			animator.CrossFade ("actiondie1",0f);
		else
			animator.CrossFade ("actiondie2",0f);
		died=true;
		GameObject newobj = (GameObject)Instantiate (dps, new Vector3(transform.position.x,transform.position.y+1,transform.position.z), Quaternion.Euler(90, 0, 0));
		newobj.name = this.gameObject.name + " dps";
		deleteme ();
	}
	public void deleteme(){
		Animator animator = this.gameObject.GetComponent<Animator>();
		this.gameObject.transform.position = new Vector3 (0, 1000, 0);
		animator.CrossFade ("actionidle1",0f);
		animator.speed=1f;
		attacked=false;
		died=false;
	}
}
