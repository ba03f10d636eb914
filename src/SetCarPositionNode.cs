/*
 * Mission step that, started from Unity's Start, hides its view object and after 0.1 seconds
 * places the user's car or loader at this object's position and rotation, then completes.
 */
using UnityEngine;


public class SetCarPositionNode : MissionNode
{
    public GameObject view;
    /// <summary>
    /// False moves userCar, true moves userLoader; GetExData registers it as isLoader.
    /// </summary>
    public bool isLoader;
    // Use this for initialization
    private void Start()
    {
        this.MissionInit();
        this.MissionStart();
    }

    public override void MissionInit()
    {
        this.view.SetActive(false);
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();

        // Invoke finds SetCarPosition by name, so renaming that method stops the move and
        // completion.
        Invoke("SetCarPosition", 0.1f);
    }

    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<bool>(this.isLoader, "isLoader");

    }

    void SetCarPosition()
    {
        if (!isLoader)
            {
            var vehicle = CarParkGameRule.single.userCar.transform;
            vehicle.position = transform.position;
            vehicle.eulerAngles = transform.eulerAngles;
            this.MissionComplete();
        }
        else
        {
            var vehicle = CarParkGameRule.single.userLoader.transform;
            vehicle.position = transform.position;
            vehicle.eulerAngles = transform.eulerAngles;
            this.MissionComplete();
        }
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
    }

}
