/*
 * Binds debug keys. V saves the world at once, and F and T toggle the Light on the flashlight and
 * torch objects. A 60-second countdown in the same Update also triggers a regular world save.
 */
using UnityEngine;

public class Debugger : MonoBehaviour
{
    private float saveTimer = 60;
    public GameObject Flashlight;
    public GameObject Torch;
   
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("v"))
        {
            Engine.SaveWorldInstant();
        }

        if (Input.GetKeyDown("f"))
        {
            if (Flashlight.GetComponent<Light>().enabled)
            {
                Flashlight.GetComponent<Light>().enabled = false;
            }
            else
            {
                Flashlight.GetComponent<Light>().enabled = true;
            }
            
        }

        if (Input.GetKeyDown("t"))
        {
            if (Torch.GetComponent<Light>().enabled)
            {
                Torch.GetComponent<Light>().enabled = false;
            }
            else
            {
                Torch.GetComponent<Light>().enabled = true;
            }

        }

        

        // The timer is reset before saving. A save starts on the first frame the countdown drops
        // below zero.
        if (saveTimer < 0)
        {
            saveTimer = 60;
            Engine.SaveWorld();
        }
        else
        {
            saveTimer -= Time.deltaTime;
        }
    }
}
