/*
 * Each frame measures the distance from the player object, picked from _player by the saved "bike"
 * index, to the object tagged "ChaseCar". Within 15 units it stops and freezes that car and sets
 * the shared chase flag.
 */
using UnityEngine;


public class ChaseDetection : MonoBehaviour
{
    [SerializeField] private GameObject[] _player;
    [SerializeField] private GameObject target;
    private float distance;

    
    void Start()
    {
        
    }

    
    void Update()
    {
        target = GameObject.FindWithTag("ChaseCar");
        distance = Vector3.Distance(_player[PlayerPrefs.GetInt("bike")].transform.position, target.transform.position);

        if (distance <= 15)
        {
            target.gameObject.GetComponent<RCC_CarControllerV3>().speed = 0;
            target.gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
            target.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            // The flag lets the BikeOutButton and hand prompt appear only on the first close
            // approach, and not at all if BusTargetTrigger already set it. The freeze above still
            // repeats every frame while the car is in range.
            if (!GameManager.Instance.chased) {
                UnityEngine.GameObject.Find("BikeOutButton").GetComponent<UnityEngine.UI.Button>().interactable = true;
                UnityEngine.GameObject.Find("BikeOutButton").GetComponent<UnityEngine.Animator>().enabled = true;
            
                UnityEngine.GameObject.Find("hand").GetComponent<UnityEngine.Animator>().enabled = true;
                UnityEngine.GameObject.Find("hand").GetComponent<UnityEngine.UI.Image>().enabled = true;
            }
            GameManager.Instance.chased = true;

        }
    }
}
