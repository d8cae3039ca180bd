/*
 * Drives one pooled enemy that camscript moves onto the track. Each frame it compares its z with
 * the player model in stat.lindamodel: it attacks at 5 units ahead, dies with a particle burst at
 * 1 unit ahead, and parks itself at y 1000 when 8 units behind. The parked height is what
 * camscript's y > 0 test treats as free for reuse.
 */
using UnityEngine;

public class demonscr : MonoBehaviour {
    private bool attacked;
    private bool died;
    public GameObject dps;
	// Use this for initialization
	void Start () {
        attacked = false;
        died = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (stat.lindamodel)
        {

            if (transform.position.z <= stat.lindamodel.transform.position.z - 8)
            {
                deleteme();
            }
            if (transform.position.z <= stat.lindamodel.transform.position.z + 1)
            {
                // Death depends on distance alone; whether the player survived is decided by
                // camscript's tile check. A parked enemy at y 1000 is excluded.
                if ((transform.position.y < 100.0f) && (!died))
                    die();
            }
            if (transform.position.z <= stat.lindamodel.transform.position.z + 5)
            {
                // Only an enemy placed on the track, at y exactly 0, attacks, and the flag keeps
                // it to once per placement.
                if ((transform.position.y == 0) && (!attacked))
                    attack();
            }
            Animator animator = GetComponent<Animator>();
            animator.speed = stat.lindamodel.GetComponent<Animator>().speed;
        }
	}

    public void attack()
    {
        Animator animator = GetComponent<Animator>();
        if (Random.Range(0, 2) == 0)
        {
            animator.CrossFade("actionattack1", 0.0f);
        }
        else
        {
            animator.CrossFade("actionattack2", 0.0f);
        }
        attacked = true;
    }
    public void die()
    {
        Animator animator = GetComponent<Animator>();
        if (Random.Range(0, 2) == 0)
        {
            animator.CrossFade("actiondie1", 0.0f);
        }
        else
        {
            animator.CrossFade("actiondie2", 0.0f);
        }
        died = true;
        GameObject dp = (GameObject)Instantiate(dps, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), Quaternion.Euler(90, 0, 0));
        dp.name = gameObject.name + " dps";
        deleteme();
    }
    public void deleteme()
    {
        Animator animator = GetComponent<Animator>();
        // Parking and resetting the flags and animation make the object ready for camscript to
        // place again.
        transform.position = new Vector3(0.0f, 1000.0f, 0.0f);
        animator.CrossFade("actionidle1", 0.0f);
        attacked = false;
        died = false;
        animator.speed = 1;

    }

}
