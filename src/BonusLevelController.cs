/*
 * Keeps a single BonusLevelController reachable through the static Instance, holding the
 * isBonusLevel flag; any later copy destroys itself in Awake, and the survivor persists across
 * scene loads.
 */
using UnityEngine;

public class BonusLevelController : MonoBehaviour
{
    public bool isBonusLevel;
    public static BonusLevelController Instance;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            DestroyImmediate(gameObject);

        }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
