/*
 * Holds one public Vector3, pos, editable in the inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class PositionController : MonoBehaviour
{
    public Vector3 pos;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
