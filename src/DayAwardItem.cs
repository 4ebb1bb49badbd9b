/*
 * Holds one reward cell's data: the Name that DayAward matches to grant the reward, captions per
 * language, a Count and an optional 3D model that replaces the cell's Image when set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayAwardItem : MonoBehaviour {

    public static DayAwardItem Instance { get; private set; }
    public string Name;
    public string CaptionEN;
    public string CaptionRU;
    public string CaptionUA;
    public int Count;
    public GameObject Model;

	void Start () {
        // Every cell overwrites this, so it refers to whichever cell started last.
        Instance = this;
        if(Model){
            GetComponent<Image>().enabled = false;
        }
	}
    
}
