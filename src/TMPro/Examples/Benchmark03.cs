/*
 * Spawns NumberOfNPC yellow "@" labels at size 96 when the scene starts, all placed at the world
 * origin. SpawnType 0 builds each label with a TextMeshPro component, and any other value builds
 * it with the legacy TextMesh and TheFont.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TMPro.Examples
{
    // Assign This Script to an Empty Game Object

    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        public Font TheFont;

        void Awake()
        {
        }

        void Start()
        {
            // With the default NumberOfNPC of 12, twelve objects are created at (0,0,0), so they
            // overlap exactly.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro text = go.AddComponent<TextMeshPro>();

                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh textM = go.AddComponent<TextMesh>();

                    // TextMesh draws with its font's material, so the renderer's shared material
                    // is set from TheFont. When SpawnType is non-zero, TheFont must be assigned or
                    // this line throws.
                    textM.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textM.font = TheFont;

                    textM.anchor = TextAnchor.MiddleCenter;
                    textM.fontSize = 96;
                    textM.color = new Color32(255, 255, 0, 255);
                    textM.text = "@";
                }
            }
        }
    }
}
