using UnityEngine;

public class FollowCar : MonoBehaviour
{
    [SerializeField] GameObject targetPos;
    [SerializeField] Vector3 offset;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        gameObject.transform.position = targetPos.transform.position;
    }
}
