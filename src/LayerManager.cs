/*
 * On Start, puts this object and all of its descendants onto the sorting layer named by layerName
 * by walking the hierarchy recursively.
 */
using UnityEngine;
using Anima2D;

public class LayerManager : MonoBehaviour
{
    public Transform root;
    public string layerName = "Layer1";

    void Start()
    {
        // Overwrites any root assigned in the Inspector, so the walk always starts at this object.
        root = gameObject.transform;
        MoveToLayer(root, layerName);
    }
    // Update is called once per frame
    void Update ()
    {
        
    }

    public void MoveToLayer(Transform root, string layer)
    {
        // A node with both components gets only its SpriteRenderer changed; a node with neither is
        // skipped, but its children are still visited.
        if (root.gameObject.GetComponent<SpriteRenderer>())
        {
            root.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = layer;
        }
        else if (root.gameObject.GetComponent<SpriteMeshInstance>())
        {
            root.gameObject.GetComponent<SpriteMeshInstance>().sortingLayerName = layer;
        }

        foreach (Transform child in root)
        {
            MoveToLayer(child, layer);
        }
    }

}
