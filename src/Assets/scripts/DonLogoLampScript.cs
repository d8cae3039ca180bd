using UnityEngine;

public class DonLogoLampScript : MonoBehaviour {
	private new Light light;
	// Use this for initialization
	void Start () {
		light = gameObject.GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		// Brightness follows the parent's x scale, so scaling the logo also dims or brightens the
		// lamp.
		light.intensity = transform.parent.localScale.x;
	}
}
