/*
 * Keeps one instance reachable through Instance and destroys any later copy immediately on Awake.
 * customerCount holds serialized data: each entry is an array of SuperSubLevel items, and each
 * item points at an order RectTransform.
 */
using UnityEngine;

public class _BonusLevelOrderManager : MonoBehaviour
{
    public static _BonusLevelOrderManager Instance;
    public CustomerCount[] customerCount;

    // Use this for initialization
    void Awake()
    {
        if(_BonusLevelOrderManager.Instance == null)
        {
            _BonusLevelOrderManager.Instance = this;
        }
        else if (_BonusLevelOrderManager.Instance != this)
        {
            DestroyImmediate(gameObject);
        }
    }
    
    void Start()
    {

    }
    void Update()
    {

    }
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
