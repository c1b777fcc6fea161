/*
 * Waits two seconds after the object starts, fades its UI Image to transparent over the serialized
 * time using DOTween, then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Fadding : MonoBehaviour
{
    [SerializeField] private float time;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        transform.GetComponent<UnityEngine.UI.Image>().DOFade(0, time);
       
        // Waiting for the fade's own duration lets the tween finish before the object is hidden.
        yield return new WaitForSeconds(time);
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        
    }
}
