/*
 * Component holding a level's serialized id, category and snap factor behind read-write
 * properties; its Start and Update are empty, so it only keeps values set in the Inspector or by
 * callers.
 */
using UnityEngine;

public class ValentineLevel : MonoBehaviour
{
    [SerializeField] private int levelId;
    [SerializeField] private string levelCategory;
    [SerializeField] private int snapFactor;

    public int LevelID
    {
        get { return levelId; }
        set { levelId = value; }
    }

    public string LevelCategory
    {
        get { return levelCategory; }
        set { levelCategory = value; }
    }

    public int SnapFactor
    {
        get { return snapFactor; }
        set { snapFactor = value; }
    }

    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
