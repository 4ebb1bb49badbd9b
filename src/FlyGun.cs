using UnityEngine;

public class FlyGun : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Eases toward x = -1200 and is destroyed once it passes -500, well before it arrives.
        transform.position = Vector3.Lerp(transform.position, new Vector3(-1200, transform.position.y, transform.position.z), 0.03f*Time.deltaTime);

        if(transform.position.x<-500)
        {
            Destroy(gameObject);
        }

	}
}
