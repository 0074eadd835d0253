/*
 * Moves this object one unit left of the LayerManager's topLeft x, at y 0, when the scene starts.
 */
using UnityEngine;

public class SpawnPositon : MonoBehaviour
{
    private LayerManager layerManager;
    private void Awake()
    {
        layerManager = FindObjectOfType<LayerManager>();
    }

    private void Start()
    {
        transform.position = new Vector2(layerManager.topLeft.x - 1, 0);
    }
}
