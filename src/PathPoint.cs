/*
 * Marks a path point; its Start and Update do nothing.
 */
using UnityEngine;

public class PathPoint : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
