/*
 * Shows the panel opaque white for two seconds, fades it in Update, and deactivates it four
 * seconds after enabling.
 */
using UnityEngine.UI;
using UnityEngine;

public class AlertPanel : MonoBehaviour
{
	public Text Message;
	
	private Image AlertWindow;
	
	private bool Hide;
	public float TimeToHide;
	
	private void OnEnable ()
	{
		Hide = false;
		TimeToHide = Time.time + 2;
		AlertWindow = GetComponent<Image>();
		AlertWindow.color = new Color (1,1,1,1);
		Message.color = new Color (1,1,1,1);
		
		Invoke("DisableAlertPanel",4);
	}
	
	private void Update ()
	{
		if(TimeToHide < Time.time)
		{
			// Alpha falls 0.03 per frame, reaching zero after about 34 frames, near 0.6 s at 60
			// fps.
			AlertWindow.color = new Color (1,1,1, AlertWindow.color.a - 0.03f);
			Message.color = new Color (1,1,1, Message.color.a - 0.03f);
		}
	}
	
	private void DisableAlertPanel ()
	{
		gameObject.SetActive(false);
	}
}
