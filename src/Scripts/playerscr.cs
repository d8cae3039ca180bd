/*
 * Moves, animates and voices the runner character, branching each frame on cscr.scene. In scene 2
 * it advances the object along z, writes its position back into cscr (apos, tpos, tposr, inpos),
 * raises its speed over distance and fades dirlight by tile. The arrow keys or the public gJump,
 * gSlide and gAttack start an action, hold its code in myac for eight units of travel, and lock
 * the three buttons for one second. doscene1 and doscene4 reset speed, position and audio for the
 * start and end of a run.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerscr : MonoBehaviour {

	public camscript cscr;
	/// <summary>
	/// Only indices 2, 3, 6 and 7 are played in this script.
	/// </summary>
	public AudioClip[] aclip = new AudioClip[10];
	public bool donesetting;
	public int FrameCount;
	public int Lindaspeed=1;
	public int MaxLindaspeed=7;
	public int LindaSpeedAdd;
	public float LindaAnimSpeed=1f;
	public bool tenthtrigger;
	int animcounter;
	/// <summary>
	/// Lets doscene4 play aclip[2] once per run; doscene1 re-arms it.
	/// </summary>
	private bool playdeath=true;
	/// <summary>
	/// Action code set by gJump, gSlide and gAttack and cleared to 0 in Update once apos passes
	/// animcounter.
	/// </summary>
	int myac;
	public Light dirlight;
	public int getmyaction(){
		Animator animator = this.gameObject.GetComponent<Animator>();
		int myaction=0;
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("actionjump1"))
			myaction=(int)camscript.tAction.aJump;	
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("actionslide1"))
			myaction=(int)camscript.tAction.aSlide;	
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("actionattack1"))
			myaction=(int)camscript.tAction.aAttack;
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("actiondefend1"))
			myaction=(int)camscript.tAction.aDefend;	
		myaction=myac;
		return myaction;
	}

	void Start(){
		// Publishes this object so tilescr and zombiescript can read the player's position through
		// stat.
		stat.lindamodel = this.gameObject;
		stat.pcs = this.gameObject.GetComponent<playerscr> ();
		// Caches the animator used by gJump, gSlide and gAttack, so those must not run before
		// Start.
		animator = GetComponent<Animator> ();
	}

	public void doscene1(){
		Animator animator = this.gameObject.GetComponent<Animator>();
		animator.SetBool ("torun", true);
		animator.CrossFade ("actionwalk1",0.2f);
		Lindaspeed = 1;
		MaxLindaspeed = 7;
		this.gameObject.transform.position = new Vector3 (0, 0, 0);
		this.gameObject.GetComponent<AudioSource> ().volume = 0.25f;
		playdeath = true;
		cscr.haswatched = false;
	}
	public void doscene4(){
		Animator animator = this.gameObject.GetComponent<Animator>();
		animator.SetBool ("torun", false);
		animator.CrossFade ("actionidle1",0.2f);
		animator.speed=1f;
		MaxLindaspeed = 7;
		Lindaspeed=1;
		this.gameObject.GetComponent<AudioSource> ().volume = 1f;
		cscr.showresume = false;
		// tilescr destroys every tile except basetile while the player sits at exactly y = -1.
		this.gameObject.transform.position = new Vector3 (0, -1, 0);
		if (playdeath) {
			this.gameObject.GetComponent<AudioSource> ().Stop();
			this.gameObject.GetComponent<AudioSource> ().clip = aclip [2];
			this.gameObject.GetComponent<AudioSource> ().Play ();
			playdeath = false;
		}
	}
	/// <summary>
	/// Plays a clip chosen by the int argument: 0, 4 and 5 play aclip[3], 3 plays aclip[6], and any
	/// other value plays nothing.
	/// </summary>
	void AnimEv(int whichsound){
		switch (whichsound) {
		case 0:
			this.gameObject.GetComponent<AudioSource> ().clip = aclip [3];
			this.gameObject.GetComponent<AudioSource> ().Play ();
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			this.gameObject.GetComponent<AudioSource> ().clip = aclip [6];
			this.gameObject.GetComponent<AudioSource> ().Play ();
			break;
		case 4:
			this.gameObject.GetComponent<AudioSource> ().clip = aclip [3];
			this.gameObject.GetComponent<AudioSource> ().Play ();
			break;
		case 5:
			this.gameObject.GetComponent<AudioSource> ().clip = aclip [3];
			this.gameObject.GetComponent<AudioSource> ().Play ();
			break;
		}
	}
	void Update () {
		Animator animator = this.gameObject.GetComponent<Animator>();
		guiupdate ();

		//framecount
		FrameCount++;
		// FrameCount cycles 0 to 49.
		if (FrameCount >= 50) {
			FrameCount = 0;
		}
		switch (cscr.scene) {
		case 0:
			this.gameObject.GetComponent<AudioSource> ().volume = 1;
			// Restarts aclip[7] whenever the source goes silent, so it loops for as long as scene
			// 0 lasts.
			if (this.gameObject.GetComponent<AudioSource> ().isPlaying == false) {
				this.gameObject.GetComponent<AudioSource> ().clip = aclip [7];
				this.gameObject.GetComponent<AudioSource> ().Play ();
			}
			break;
		case 1:
			break;
		case 2:
			//animator actions
			if (animator.GetCurrentAnimatorStateInfo (0).IsName ("actionjump1") ||
				animator.GetCurrentAnimatorStateInfo (0).IsName ("actionjump2") ||
				animator.GetCurrentAnimatorStateInfo (0).IsName ("actionjump3") ||
				animator.GetCurrentAnimatorStateInfo (0).IsName ("actionslide1") ||
				animator.GetCurrentAnimatorStateInfo (0).IsName ("actionslide2") ||
				animator.GetCurrentAnimatorStateInfo (0).IsName ("actionslide3"))
				LindaSpeedAdd = 3;	else
				LindaSpeedAdd = 0;
			
			//linda movement
			transform.Translate (Vector3.forward * Time.deltaTime * (Lindaspeed+LindaSpeedAdd));
			// With animcounter at apos + 8 when the action began, myac clears on the first frame
			// the player has gone more than eight units further.
			if (cscr.apos > animcounter) {
				myac = 0;
			}

			//get ten
			int last_tenth = Mathf.FloorToInt (cscr.inpos * 10);
			int last_tpos = cscr.tpos;
			cscr.apos = transform.position.z;
			// Tiles are 8 units long; at z = 20, tpos = 2 and inpos = (20 - 16) / 8 = 0.5, so
			// tenth = 5.
			cscr.tpos = Mathf.FloorToInt (transform.position.z / 8);
			if (last_tpos != cscr.tpos) {
				cscr.tposr++;
			}
			cscr.inpos = transform.position.z - (cscr.tpos * 8);
			cscr.inpos /= 8f;
			int tenth = Mathf.FloorToInt (cscr.inpos * 10);
			// Every 20 tile changes, the speed cap rises by one.
			if (cscr.tposr >= 20) {
				cscr.tposr = 0;
				MaxLindaspeed++;
			}

			//speed up
			if (last_tenth != tenth && Lindaspeed < MaxLindaspeed) {
				Lindaspeed++;
				LindaAnimSpeed = (Lindaspeed-4f) / 10f;
				LindaAnimSpeed++;
				animator.speed = LindaAnimSpeed;
			}

			//darkness and nighttime checker
			int ctile=cscr.tID(0);
			if (ctile>=0 && ctile<=2 && dirlight.intensity<0.5f)
				dirlight.intensity+=0.01f;	
			if (ctile>=9 && ctile<=18 && dirlight.intensity>0.2f)
				dirlight.intensity-=0.01f;
			if (ctile>=3 && ctile<=8 && dirlight.intensity>0.0f)
				dirlight.intensity-=0.01f;
			// On tiles 6, 10 and 12 this step undoes the decrease above, so intensity holds below
			// 0.5 instead of falling.
			if (ctile==6 || ctile==10 || ctile==12)
				if (dirlight.intensity<0.5f)
				dirlight.intensity+=0.01f;
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		default:
			break;
		}
	}

	public Text distancetext;

	float BtnCountdown;
	public Button bjump;
	public Button bslide;
	public Button battack;
	void BlockBtn(){
		BtnCountdown = 1;
		bjump.enabled = false;
		bslide.enabled = false;
		battack.enabled = false;
	}
	public void guiupdate(){
		// Buttons re-enable once the countdown drops below zero, and it is clamped back to exactly
		// 0.
		if (BtnCountdown > 0) {
			BtnCountdown-=Time.deltaTime;
			if (BtnCountdown < 0) {
				BtnCountdown = 0;
				bjump.enabled = true;
				bslide.enabled = true;
				battack.enabled = true;
			}
		}
		if (cscr.scene == 2) {
			if (distancetext) {
				int dist = (int)cscr.apos;
				distancetext.text = dist.ToString ();
			}
			// Key input counts only when the countdown is exactly 0, so keys stay locked for the
			// same second as the buttons.
			if (Input.GetKeyDown (KeyCode.UpArrow) && BtnCountdown == 0) {
				BlockBtn ();
				gJump ();
			}
			if (Input.GetKeyDown (KeyCode.DownArrow) && BtnCountdown == 0) {
				BlockBtn ();
				gSlide ();
			}
			if (Input.GetKeyDown (KeyCode.RightArrow) && BtnCountdown == 0) {
				BlockBtn ();
				gAttack ();
			}
		}
	}
	Animator animator;
	public void gJump(){
		BlockBtn ();
		myac = (int)camscript.tAction.aJump;
		// Marks where the action ends: eight units past the current distance.
		animcounter = ((int)cscr.apos + 8);
		if (Random.Range (0, 2) == 0)
			animator.CrossFade ("actionjump1",0.2f);
		else
			animator.CrossFade ("actionjump2",0.2f);
	}
	public void gSlide(){
		BlockBtn ();
		myac = (int)camscript.tAction.aSlide;
		animcounter = ((int)cscr.apos + 8);
		if (Random.Range (0, 2) == 0)
			animator.CrossFade ("actionslide1",0.2f);
		else
			animator.CrossFade ("actionslide2",0.2f);
	}
	public void gAttack(){
		BlockBtn ();
		myac = (int)camscript.tAction.aAttack;
		animcounter = ((int)cscr.apos + 8);
		if (Random.Range (0, 2) == 0)
			animator.CrossFade ("actionattack2",0.3f);
		else
			animator.CrossFade ("actionattack3",0.3f);
	}
}
