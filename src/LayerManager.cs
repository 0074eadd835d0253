using UnityEngine;

public class LayerManager : MonoBehaviour
{
    /// <summary>
    /// The world point of the view's top-left corner.
    /// </summary>
    public Vector2 topLeft { get; private set; }

    private void Awake()
    {
        topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
    }
}
