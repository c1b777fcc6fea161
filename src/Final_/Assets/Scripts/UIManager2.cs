/*
 * Switches to the level's second part: it retags FirstCar, destroys the mapItem objects, then
 * hides First_Set and shows Second_Set.
 */
using UnityEngine;

public class UIManager2 : MonoBehaviour {
    [SerializeField] GameObject First_Set;
    [SerializeField] GameObject Second_Set;
    [SerializeField] GameObject FirstCar;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void EnableSecondPart()
    {
        FirstCar.gameObject.tag = "FirstCar";
        // FindGameObjectsWithTag returns only active objects, so inactive mapItem objects are not
        // destroyed.
        GameObject[] LoadedItems = GameObject.FindGameObjectsWithTag("mapItem");
        foreach (GameObject i in LoadedItems)
        {
            Destroy(i);
        }
        First_Set.SetActive(false);
        Second_Set.SetActive(true);
    }
}
