using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	private Image LoadingImage;
	private float TempTime;

	// Use this for initialization
	void Start () {
	
		LoadingImage = GameObject.Find ("LoadingIndicator").GetComponent<Image> ();
		TempTime = Time.time;

	}
	
	// Update is called once per frame
	void Update () {
	
		if (Time.time < TempTime + 6.0f) {

			// The fill grows in a straight line over six seconds; at 3 s it is 0.5.
			LoadingImage.fillAmount = (Time.time - TempTime) / 6.0f;

		} else {

			DestroyObject (this.gameObject);

		}
	
	}

}
