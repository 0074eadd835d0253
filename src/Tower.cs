/*
 * Empty MonoBehaviour with an empty public constructor, holding no state or behaviour.
 */
using UnityEngine;

public class Tower : MonoBehaviour
{
    public Tower()
    {

    }
}
