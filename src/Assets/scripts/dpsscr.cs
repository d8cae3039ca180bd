using UnityEngine;

public class dpsscr : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Plays once on spawn, and the object removes itself after 2 seconds.
        ParticleSystem part = GetComponent<ParticleSystem>();
        part.Play();
        Destroy(gameObject,2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
