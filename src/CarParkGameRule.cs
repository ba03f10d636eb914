using UnityEngine;

/// <summary>The level's rule: the play time, the missions, the player's car and loader; leaving the area fails.</summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public float time;
    public InGameMission ingameMission;
    public SnowClearer loaderSnowClearer;
    public GameObject userCar;
    public GameObject userLoader;
    bool isOver;

    void Awake()
    {
        single = this;
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
    }

    void Update()
    {
        if (!isOver) time += Time.deltaTime;
    }

    void OutSide(NotificationCenter.Notification note)
    {
        isOver = true;
        FindObjectOfType<CarParkUICtrl>().OpenFail();
    }
}
