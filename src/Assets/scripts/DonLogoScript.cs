/*
 * Shows the splash logo, raised when the screen is taller than wide. Once the logo animation is
 * 90% through or the screen is touched, it starts loading build scene 1 in the background, and a
 * bar's x scale creeps toward the reported progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DonLogoScript : MonoBehaviour {
	public Animator LogoAn;
	public Image pbar;
	public GameObject loadingbar;
	
	private AsyncOperation async;
	private bool startedload;
	// Use this for initialization
	void Start () {
		if (Screen.height > Screen.width) {
			transform.position = new Vector3(0.0f,10.0f,1.0f);
		}
		loadingbar.SetActive(false);
	}
	IEnumerator load()
	{
		async = SceneManager.LoadSceneAsync(1);
		async.allowSceneActivation = false;
		yield return async;
	}
	// Update is called once per frame
	void Update () {
		if (startedload) {
			Vector3 scl = pbar.rectTransform.localScale;
			if (scl.x<=async.progress+0.11f) {
				scl.x += Time.deltaTime;
			}
			if (async.progress<0.1f) {
				scl.x = 0.0f;
			}
			if (scl.x>1.0f) {
				scl.x = 1.0f;
			}
			pbar.rectTransform.localScale = scl;
		}
		if (!startedload) {
			if ((Input.touchCount>0)||(LogoAn.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.9f)) {
				loadingbar.SetActive(true);
				// StartCoroutine runs load up to its first yield, so async already exists when the
				// next line uses it.
				StartCoroutine("load");
				async.allowSceneActivation = true;
				startedload = true;
			}
		}
	}
}
