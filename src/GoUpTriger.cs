/*
 * Lets a player get in or out of a car while standing in this trigger. V starts a fade that ends
 * in DoRide and C one that ends in DoUnRide; each toggles the car's VehicleController.isCanUse and
 * posts a notification carrying this trigger as "RideCar".
 */
using UnityEngine;
using System.Collections;

public class GoUpTriger : MonoBehaviour 
{
    public GameObject car;
    /// <summary>
    /// Set by any collider entering and cleared by any collider leaving.
    /// </summary>
    public bool havePeople;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide", 0.5f);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide", 0.5f);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }
        
	}

    void DoUnRide()
    {
        // The notification passes this trigger so listeners know which car was left.
        Hashtable param = new Hashtable();
        param.Add("RideCar", this);

        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", param);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;

        Hashtable param = new Hashtable();
        param.Add("RideCar", this);

        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", param);
    }

    void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }

}
