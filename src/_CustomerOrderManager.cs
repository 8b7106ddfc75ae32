/*
 * Keeps one instance in Instance and destroys any later copy immediately on Awake. levels holds
 * serialized nested data, reached as
 * levels[i].subLevel[j].customerCount[k].superSubLevel[m].order, where each leaf points at an
 * order RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

public class _CustomerOrderManager : MonoBehaviour
{
    public static _CustomerOrderManager Instance;
    public Levels[] levels;

    // Use this for initialization
    void Awake()
    {
        if(_CustomerOrderManager.Instance == null)
        {
            Instance = this;
        }
        else if(_CustomerOrderManager.Instance != this)
        {
            DestroyImmediate(gameObject);
        }
    }
    [System.Serializable]
    public class Levels
    {
        public SubLevels[] subLevel;
        [System.Serializable]
        public class SubLevels
        {
            public CustomerCount[] customerCount;
            [System.Serializable]
            public class CustomerCount
            {
                public SuperSubLevel[] superSubLevel;
                [System.Serializable]
                public class SuperSubLevel
                {
                    public RectTransform order;
                }
            }
        }
    }
}
