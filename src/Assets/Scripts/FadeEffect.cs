using UnityEngine;
using DG.Tweening;

/// <summary>
/// Attaching this component has no effect, because both lifecycle methods are empty.
/// </summary>
public class FadeEffect : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
    // Update is called once per frame
    void Update ()
    {
		
	}
}
