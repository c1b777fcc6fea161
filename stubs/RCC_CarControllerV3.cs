// Stand-in for Realistic Car Controller's RCC_CarControllerV3: holds the speed that the scripts set; it drives nothing.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
}
