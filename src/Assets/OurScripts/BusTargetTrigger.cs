/*
 * When a collider tagged "bus" enters this trigger, it stops that vehicle by zeroing its speed,
 * disabling its controller and freezing its rigidbody. It then sets the shared GameManager chase
 * flag, enables and animates the BikeOutButton, and activates Enemies.
 */
using UnityEngine;

public class BusTargetTrigger : MonoBehaviour
{
    [SerializeField] private GameObject Enemies;

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "bus")
        {

            other.gameObject.GetComponent<RCC_CarControllerV3>().speed = 0;
            other.gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
            other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            GameManager.Instance.chased = true;

            UnityEngine.GameObject.Find("BikeOutButton").GetComponent<UnityEngine.UI.Button>().interactable = true;
            UnityEngine.GameObject.Find("BikeOutButton").GetComponent<UnityEngine.Animator>().enabled = true;
            Enemies.SetActive(true);

        }
    }
}
