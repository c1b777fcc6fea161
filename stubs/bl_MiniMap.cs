// Stand-in for bl_MiniMap (UGUI MiniMap): holds the rotation that UIManager sets; it draws nothing.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public Vector3 MiniMapRotation;
}
