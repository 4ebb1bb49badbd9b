/*
 * Counts plain, grenade and knife kills and shows a pop-up with a sprite, localized text and a
 * sound once a count passes one. AddKill and AddKnifeKill raise their counters and start ShowAchiv
 * at once, while grenade kills are gathered for half a second and then judged as one burst by
 * ClearGrenadeKill. All ShowAchiv coroutines share Busy as a one-at-a-time gate: each waits until
 * Busy is false, sets it, shows the pop-up and schedules HideAchiv five seconds later, which hides
 * the pop-up and clears Busy for the next. Start runs HideAchiv once so the gate begins open and
 * the pop-up hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Achivments : MonoBehaviour 
{
	public enum AchivmentType {SimpleKill, GrenadeKill, KnifeKill};
	/// <summary>
	/// Assigned in Start, so the last instance to start is the one other scripts reach.
	/// </summary>
	public static Achivments Instance { get; private set; }	
	public Image AchivmentImage;
    public Sprite SimpleKill1Image;
    public Sprite SimpleKill2Image;
    public Sprite SimpleKill3Image;
    public Sprite SimpleKill4Image;
    public Sprite GrenadeKill1Image;
    public Sprite GrenadeKill2Image;
    public Sprite GrenadeKill3Image;
    public Sprite GrenadeKill4Image;
    public Sprite KnifeKill1Image;
    public Sprite KnifeKill2Image;
    public Sprite KnifeKill3Image;
    public Sprite KnifeKill4Image;
    /// <summary>
    /// Running plain-kill count; within this class only ClearAchivments sets it back to zero.
    /// </summary>
    public int SimpleKill;
    public int GrenadeKill;
    public int KnifeKill;
    public AudioSource AchivAS;
    public AudioClip AC1;
    public AudioClip AC2;
    public AudioClip AC3;
    public AudioClip AC4;
    public Text AchivText;
    /// <summary>
    /// True while a ShowAchiv coroutine holds the pop-up, until HideAchiv runs; waiting coroutines
    /// poll it.
    /// </summary>
    private bool Busy;
	
	private void Start () 
	{
		Instance = this;
		HideAchiv();
	}
	
	public void ClearAchivments ()
	{
		SimpleKill = 0;
		GrenadeKill = 0;
		KnifeKill = 0;
	}
	
	/// <summary>
	/// Returns true exactly when this kill makes the count 2 or more, the same case that queues a
	/// pop-up; e.g. after ClearAchivments the first kill gives 1 and returns false, the second
	/// gives 2, queues a pop-up and returns true.
	/// </summary>
	public bool AddKill () 
	{
		SimpleKill++;
		if(SimpleKill > 1)
        StartCoroutine(ShowAchiv(AchivmentType.SimpleKill));
		
		if(SimpleKill > 1)
			return true;
		else
			return false;
	}
	
		public void AddGrenadeKill () 
	{
		// Every grenade kill schedules its own clear 0.5 s later, so the first clear to fire
		// closes the burst. Example: three kills in one frame give GrenadeKill 3; at 0.5 s the
		// first clear queues the three-kill pop-up and resets to 0, and the other two clears find
		// 0 and do nothing.
		Invoke("ClearGrenadeKill",0.5f);
		GrenadeKill++;
	}
	
	public void ClearGrenadeKill ()
	{
		if (GrenadeKill > 1)
        	StartCoroutine(ShowAchiv(AchivmentType.GrenadeKill));
		GrenadeKill = 0;
	}
	
	public void AddKnifeKill () 
	{
		KnifeKill++;
		if (KnifeKill > 1)
        	StartCoroutine(ShowAchiv(AchivmentType.KnifeKill));
	}
	
	/// <summary>
	/// Waits in 0.3 s polls while another pop-up is up. The counter is read when the pop-up finally
	/// shows, not when it was requested, so a queued pop-up shows the current count; the grenade
	/// count, which ClearGrenadeKill resets at once, is taken when the pop-up is requested.
	/// </summary>
	public IEnumerator ShowAchiv (AchivmentType Achiv) 
	{
		// StartCoroutine runs the body up to its first yield immediately, so this copy is taken
		// inside ClearGrenadeKill before it zeroes the counter.
		int GrenadeKillRequested = GrenadeKill;
        while (Busy)
            yield return new WaitForSeconds(0.3f);
		
		Busy = true;
		
		// Each count picks a sprite, a text and one of four clips; 10 or more reuses the last
		// entry, and counts 4 to 6 use SimpleKill1Image while 7 upward use SimpleKill4Image.
		if(Achiv == AchivmentType.SimpleKill)
		{
			if(SimpleKill == 2)
			{
				AchivmentImage.sprite = SimpleKill2Image;
				// UA shares the RU strings and any other language falls back to EN; the same
				// choice repeats in every branch below.
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill1RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill1RU;
				else
				AchivText.text = GameLang.SimpleKill1EN;
				AchivAS.clip = AC1;
			}
			else if(SimpleKill == 3)
			{
				AchivmentImage.sprite = SimpleKill3Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill2RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill2RU;
				else
				AchivText.text = GameLang.SimpleKill2EN;
				AchivAS.clip = AC1;
			}
			else if(SimpleKill == 4)
			{
				AchivmentImage.sprite = SimpleKill1Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill3RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill3RU;
				else
				AchivText.text = GameLang.SimpleKill3EN;
				AchivAS.clip = AC2;
			}
			else if(SimpleKill == 5)
			{
				AchivmentImage.sprite = SimpleKill1Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill4RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill4RU;
				else
				AchivText.text = GameLang.SimpleKill4EN;
				AchivAS.clip = AC2;
			}
			else if(SimpleKill == 6)
			{
				AchivmentImage.sprite = SimpleKill1Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill5RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill5RU;
				else
				AchivText.text = GameLang.SimpleKill5EN;
				AchivAS.clip = AC3;
			}
			else if(SimpleKill == 7)
			{
				AchivmentImage.sprite = SimpleKill4Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill6RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill6RU;
				else
				AchivText.text = GameLang.SimpleKill6EN;
				AchivAS.clip = AC3;
			}
			else if(SimpleKill == 8)
			{
				AchivmentImage.sprite = SimpleKill4Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill7RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill7RU;
				else
				AchivText.text = GameLang.SimpleKill7EN;
				AchivAS.clip = AC3;
			}
			else if(SimpleKill == 9)
			{
				AchivmentImage.sprite = SimpleKill4Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill8RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill8RU;
				else
				AchivText.text = GameLang.SimpleKill8EN;
				AchivAS.clip = AC4;
			}
			else if(SimpleKill >= 10)
			{
				AchivmentImage.sprite = SimpleKill4Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.SimpleKill9RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.SimpleKill9RU;
				else
				AchivText.text = GameLang.SimpleKill9EN;
				AchivAS.clip = AC4;
			}	
		}
		
		// 5 or more grenade kills share the top entry, and the clip steps from AC1 for 2 up to
		// AC4.
		if(Achiv == AchivmentType.GrenadeKill)
		{
			if(GrenadeKillRequested == 2)
			{
				AchivmentImage.sprite = GrenadeKill2Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.GrenadeKill1RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.GrenadeKill1RU;
				else
				AchivText.text = GameLang.GrenadeKill1EN;
				AchivAS.clip = AC1;
			}
			else if(GrenadeKillRequested == 3)
			{
				AchivmentImage.sprite = GrenadeKill3Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.GrenadeKill2RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.GrenadeKill2RU;
				else
				AchivText.text = GameLang.GrenadeKill2EN;
				AchivAS.clip = AC2;
			}
			else if(GrenadeKillRequested == 4)
			{
				AchivmentImage.sprite = GrenadeKill1Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.GrenadeKill3RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.GrenadeKill3RU;
				else
				AchivText.text = GameLang.GrenadeKill3EN;
				AchivAS.clip = AC3;
			}
			else if(GrenadeKillRequested >= 5)
			{
				AchivmentImage.sprite = GrenadeKill4Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.GrenadeKill4RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.GrenadeKill4RU;
				else
				AchivText.text = GameLang.GrenadeKill4EN;
				AchivAS.clip = AC4;
			}
		}
		
		// Counts 2, 3, 4 and 5 or more step the clip from AC1 to AC4, the last entry covering any
		// higher count.
		if(Achiv == AchivmentType.KnifeKill)
		{
			if(KnifeKill == 2)
			{
				AchivmentImage.sprite = KnifeKill2Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.KnifeKill1RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.KnifeKill1RU;
				else
				AchivText.text = GameLang.KnifeKill1EN;
				AchivAS.clip = AC1;
			}
			else if(KnifeKill == 3)
			{
				AchivmentImage.sprite = KnifeKill3Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.KnifeKill2RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.KnifeKill2RU;
				else
				AchivText.text = GameLang.KnifeKill2EN;
				AchivAS.clip = AC2;
			}
			else if(KnifeKill == 4)
			{
				AchivmentImage.sprite = KnifeKill1Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.KnifeKill3RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.KnifeKill3RU;
				else
				AchivText.text = GameLang.KnifeKill3EN;
				AchivAS.clip = AC3;
			}
			else if(KnifeKill >= 5)
			{
				AchivmentImage.sprite = KnifeKill4Image;
				if(GameInfo.Lang == "RU")
				AchivText.text = GameLang.KnifeKill4RU;
				else if(GameInfo.Lang == "UA")
				AchivText.text = GameLang.KnifeKill4RU;
				else
				AchivText.text = GameLang.KnifeKill4EN;
				AchivAS.clip = AC4;
			}
		}
		
        // Scale 1 makes the pop-up visible; HideAchiv hides it by scaling back to zero.
        AchivmentImage.transform.localScale = new Vector3 (1, 1, 1);
		AchivAS.Play();
		// Busy stays true for these five seconds, holding every other queued pop-up back until
		// HideAchiv clears it.
		Invoke("HideAchiv",5f);
    }
	
	/// <summary>
	/// Calling it early cuts the current pop-up short and lets the next waiting coroutine in at its
	/// next 0.3 s poll.
	/// </summary>
	public void HideAchiv ()
	{
		AchivmentImage.transform.localScale = new Vector3 (0, 0, 0);
		AchivText.text = string.Empty;
		Busy = false;
	}
}
