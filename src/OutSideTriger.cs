/*
 * Logs and posts an "OutSide" notification when an object tagged "Player" enters this trigger.
 */
using UnityEngine;

public class OutSideTriger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
            NotificationCenter.DefaultCenter.PostNotification(this, "OutSide");
            Debug.Log("\tNotificationCenter.DefaultCenter:OutSide");
			Debug.Log (this.transform.name);
		}
	}
}
