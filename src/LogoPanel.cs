/*
 * Fades a logo window and image in from transparent, keeps them for two seconds, fades them out,
 * then destroys its own GameObject. FixedUpdate runs both phases through the Show and Hide flags,
 * and AlphaWindow is shared by both images. If GameInfo.Instance already exists when the panel is
 * enabled, it destroys itself instead of fading.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoPanel : MonoBehaviour {

    public Image LogoWindow;
    public Image LogoImage;

    public static LogoPanel Instance { get; private set; }

    private bool Hide;
    public float TimeToHide;

    public float AlphaWindow;
    bool Show = true;

    void OnEnable ()
    {
        Instance = this;

        if (GameInfo.Instance)
        {
            DisableLogoPanel();
        }
        Hide = false;
        LogoWindow.color = new Color(0, 0, 0, 0);
        LogoImage.color = new Color(0, 0, 0, 0);
        AlphaWindow = 0;


    }


    void FixedUpdate()
    {

        if (Hide && TimeToHide < Time.time)
        {
            AlphaWindow -= 0.007f;
            LogoWindow.color = new Color(1, 1, 1, AlphaWindow);
            LogoImage.color = new Color(1, 1, 1, AlphaWindow);

            if (AlphaWindow <= 0.01f)
            {
                DisableLogoPanel();
            }
        }
        if (Show)
        {
            // Each fixed step adds 0.007, so going from 0 to 0.98 takes about 140 steps, roughly
            // 2.8 seconds at Unity's default 0.02 second fixed step.
            AlphaWindow += 0.007f;
            LogoWindow.color = new Color(1, 1, 1, AlphaWindow);
            LogoImage.color = new Color(1, 1, 1, AlphaWindow);

            if (AlphaWindow >= 0.98f)
            {
                Show = false;
                Hide = true;
                TimeToHide = Time.time + 2;
            }
        }
    }

    void DisableLogoPanel()
    {
        Destroy(gameObject);
    }

}
