using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour 
{
    Light slight;
    
	// Use this for initialization
	void Start () 
    {
        slight = GetComponent<Light>();

        Sequence s1 = DOTween.Sequence();
        s1.Append(slight.DOColor(Color.red, 0.5f));
        s1.Append(slight.DOColor(Color.green, 0.5f));
        s1.Append(slight.DOColor(Color.blue, 0.5f));
        s1.SetLoops(-1, LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
