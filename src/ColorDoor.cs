/*
 * Cycles the material colour through half-brightness red, green and yellow, 0.3 seconds each,
 * looping forever with linear easing.
 */
using DG.Tweening;
using UnityEngine;

public class ColorDoor : MonoBehaviour
{
    private Material mat;
	// Use this for initialization
	void Start ()
	{
	    mat = GetComponent<Renderer>().material;
	    var s = DOTween.Sequence();
        s.Append(mat.DOColor(Color.red * 0.5f, 0.3f));//设置颜色
        s.Append(mat.DOColor(Color.green * 0.5f, 0.3f));//设置颜色
        s.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));//设置颜色
        s.SetLoops(-1);
        s.SetEase(Ease.Linear);
    }
}
