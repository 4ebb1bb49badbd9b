/*
 * Animates a localized loading label and counts down to hiding the loading screen, stepping once
 * per second on Time.time. Each tick cycles one to three trailing dots in Russian, Ukrainian or
 * English text and lowers NumSecondsToHide. When that count is used up, it caches ads and makes
 * the room visible if this client is master. It then either keeps retrying random-room connections
 * or destroys LoadingPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour
{
    //The number of dots shown right now 
   private int NumDots = 1;
    private float MyTime;
    public GameObject LoadingPanel;
    public GameObject BackButton;
    public bool ShowADWhenDoneLoad;
    /// <summary>
    /// Retries left before the game quits. Its parity decides between connecting and disconnecting.
    /// </summary>
    private int TryConnections = 8;
    
    /// <summary>
    /// Counted in ticks of about one second, not in frames.
    /// </summary>
    public int NumSecondsToHide = 3;
    // Use this for initialization
    void Start()
    {
        // The first tick comes a second after Start. For languages other than RU and UA, the label
        // keeps its starting text until then.
        MyTime = Time.time + 1;
        if (GameInfo.Lang == "RU")
        {
            GetComponent<Text>().text = MenuLang.LoadingRUText + ".";
        }
        else
        if (GameInfo.Lang == "UA")
        {
            GetComponent<Text>().text = MenuLang.LoadingUAText + ".";
        }
        if (PhotonNetwork.connected && PhotonNetwork.isMasterClient && BackButton)
        {
            BackButton.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MyTime <= Time.time)
        {
            


            if (NumSecondsToHide <= 0)
            {
                if (Advertiser.Instance)
                    Advertiser.Instance.CasheNonSkipableADS();



                if(PhotonNetwork.inRoom&& PhotonNetwork.isMasterClient)
                {
                    PhotonNetwork.room.visible = true;
                }
                if (Advertiser.Instance && ShowADWhenDoneLoad)
                {
                    // Trace from 8: even counts connect to a random room, and odd ones disconnect
                    // if in a room. The countdown is reset to 1, so the next attempt comes two
                    // ticks later. At 0 a last connect is tried before CriticalQuitGame, which
                    // makes five connect calls in all.
                    if (TryConnections % 2 == 0)
                    {
                        AllRandomRooms.Instance.ConnectToRandomRoom();
                    }
                    else
                    if (PhotonNetwork.inRoom)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    if (TryConnections > 0)
                    {
                        NumSecondsToHide = 1;
                        TryConnections--;
                       
                    }
                    else
                    {
                        GameInfo.Instance.CriticalQuitGame();
                    }
                }
                else
                if (LoadingPanel && ShowADWhenDoneLoad && !Advertiser.Instance.needToShow)
                {
                    Destroy(LoadingPanel);
                }
                else
               if (LoadingPanel && !ShowADWhenDoneLoad)
                {
                    Destroy(LoadingPanel);
                }
            }
            else
            {
                NumSecondsToHide -= 1;
            }
            // Set again on every tick.
            PhotonNetwork.BackgroundTimeout = 0.01f;//TIME LOADING
            
            MyTime = Time.time + 1;
            if (NumDots == 1)
            {
                if (GameInfo.Lang == "RU")
                {
                    GetComponent<Text>().text = MenuLang.LoadingRUText + "..";
                }
                else
                if (GameInfo.Lang == "UA")
                {
                    GetComponent<Text>().text = MenuLang.LoadingUAText + "..";
                }
                else
                    GetComponent<Text>().text = "LOADING..";
                    // The increment and return run for every language, not just the English
                    // branch, because the else covers only the single line above it.
                    NumDots += 1;
                    return;
                }
                if (NumDots == 2)
                {
                    if (GameInfo.Lang == "RU")
                    {
                        GetComponent<Text>().text = MenuLang.LoadingRUText + "...";
                    }
                    else
                    if (GameInfo.Lang == "UA")
                    {
                        GetComponent<Text>().text = MenuLang.LoadingUAText + "...";
                    }
                    else
                    GetComponent<Text>().text = "LOADING...";

                NumDots += 1;
                return;
            }
            if (NumDots == 3)
            {
                if (GameInfo.Lang == "RU")
                {
                    GetComponent<Text>().text = MenuLang.LoadingRUText + ".";
                }
                else
                    if (GameInfo.Lang == "UA")
                {
                    GetComponent<Text>().text = MenuLang.LoadingUAText + ".";
                }
                else
                    GetComponent<Text>().text = "LOADING.";

                NumDots = 1;
                return;
            }
        }
    }
}
