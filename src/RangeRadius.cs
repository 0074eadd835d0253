using UnityEngine;

/// <summary>
/// Empty marker component of the range circle.
/// </summary>
public class RangeRadius : MonoBehaviour
{
}
