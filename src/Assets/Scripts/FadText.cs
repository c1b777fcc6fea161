using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadText : MonoBehaviour
{
    [SerializeField]float time=3f;
	// Use this for initialization
	IEnumerator Start ()
    {
        yield return new WaitForSeconds(2f);
        gameObject.transform.GetComponent<Text>().DOFade(0, time);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
