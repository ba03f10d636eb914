/*
 * Keeps a separate collider object next to a vehicle, active only while the car is neither
 * player-controlled nor controlled by another, and (if a truck animation is set) the truck is not
 * open. Start detaches it and hides it, then it is refreshed after one second and on each
 * "FreshAirCollider" notification. Update re-checks the state every frame.
 */
using UnityEngine;

public class VehicleAirCollider : MonoBehaviour
{
    public RCCCarControllerV2 carTarget;
    public TruckAni truckAni;
    public Transform airCollideRoot;
    public bool preShowState;

    private void Start()
    {
        gameObject.name = carTarget.name + "AirCollider";
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshAirCollider");
        // Once detached, the collider follows the car only because FreshPosition copies the car's
        // world position and rotation.
        transform.parent = null;
        HideAirCollider();
        Invoke("FreshAirCollider", 1f);
    }

    void Update()
    {
        // Runs every frame, so either branch also re-snaps the collider to the car.
        if (carTarget.canControl || carTarget.controlByOther || (truckAni != null && truckAni.isOpen))
        {
            if (preShowState)
            {
                preShowState = false;
            }
            HideAirCollider();
        }
        else
        {
            if (!preShowState)
            {
                preShowState = true;
            }
            ShowAirCollider();
        }
    }

    [ContextMenu("FreshAirCollider")]
    public void FreshAirCollider()
    {
        // The context-menu entry passes null because the overload never reads the note.
        FreshAirCollider(null);
    }

    public void FreshAirCollider(NotificationCenter.Notification note)
    {
        Debug.Log(gameObject.name + " Fresh Air Collider" + Time.time);
        // Unlike Update, this check ignores truckAni.
        if (carTarget.canControl || carTarget.controlByOther)
        {
            HideAirCollider();
        }
        else
        {
            ShowAirCollider();
        }
    }

    public void HideAirCollider()
    {
        airCollideRoot.gameObject.SetActive(false);
        FreshPosition();
    }

    public void ShowAirCollider()
    {
        airCollideRoot.gameObject.SetActive(true);
        FreshPosition();
    }

    void FreshPosition()
    {
        transform.position = carTarget.transform.position;
        transform.rotation = carTarget.transform.rotation;
    }
}
