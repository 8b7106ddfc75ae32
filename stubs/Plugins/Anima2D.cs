// Stands in for Anima2D's SpriteMeshInstance, the component that draws a skinned sprite mesh. A small
// working replacement written from the game's calls: it keeps the sorting layer it is given.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        public string sortingLayerName;
    }
}
