/*
 * A level button that copies its progress from LevelInfoController and picks its sprite from the
 * sub-level reached. It also shows a comment-card effect on reached levels whose card has not been
 * collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public Text levelNoText;
    public Image commentCard;

    /// <summary>
    /// The serialized levelId must be set in the inspector, because LoadLevels uses it to find this
    /// level's saved entry.
    /// </summary>
    [SerializeField]
    int levelId;
    [SerializeField]
    int subLevelNo;
    [SerializeField]
    string levelCategory;
    [SerializeField]
    bool haveGotCommentCard;
    [SerializeField]
    int snapFactor;
    [SerializeField]
    bool isExtraShift;

    #region Getters and Setters
    public int LevelID
    {
        get
        {
            return levelId;
        }

        set
        {
            levelId = value;
        }
    }

    public int SubLevelNo
    {
        get
        {
            return subLevelNo;
        }

        set
        {
            subLevelNo = value;
        }
    }

    public string LevelCategory
    {
        get
        {
            return levelCategory;
        }

        set
        {
            levelCategory = value;
        }
    }

    public bool HaveGotCommentCard
    {
        get
        {
            return haveGotCommentCard;
        }

        set
        {
            haveGotCommentCard = value;
        }
    }

    public int SnapFactor
    {
        get
        {
            return snapFactor;
        }

        set
        {
            snapFactor = value;
        }
    }

    public bool IsExtraShift
    {
        get
        {
            return isExtraShift;
        }

        set
        {
            isExtraShift = value;
        }
    }
    #endregion

    /// <summary>
    /// Cached in Awake so it is ready before any Start method calls LoadLevels.
    /// </summary>
    Image levelImg;
    // Use this for initialization
    void Awake()
    {
        levelImg = GetComponent<Image>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SaveLevels()
    {

    }

    /// <summary>
    /// LevelID is 1-based, so level 1 reads levels[0]. The ID is copied back from that entry.
    /// </summary>
    public void LoadLevels()
    {
        int curLevelID = LevelID;
        LevelID = LevelInfoController.Instance.levels[curLevelID - 1].LevelID;
        SubLevelNo = LevelInfoController.Instance.levels[curLevelID - 1].SubLevelNo;
        HaveGotCommentCard = LevelInfoController.Instance.levels[curLevelID - 1].HaveGotCommentCard;

        // Sub-levels 0 to 3 pick the sprite with the same index; 4 or higher also uses sprite 3.
        // For example, SubLevelNo 5 shows levelButtonHierarchy[3].
        if (SubLevelNo < 4)
        {
            if (levelImg != null)
            {
                levelImg.sprite = SelectionManager.Instance.levelButtonHierarchy[SubLevelNo];
            }
            else
            {
            }

            // The card effect shows only on levels up to CurrentLevel whose card is uncollected.
            // It needs a ParticleSystem on the card's first child.
            if (HaveGotCommentCard == false && LevelID <= CurrencyController.Instance.CurrentLevel)
            {
                commentCard.GetComponent<Image>().enabled = true;
                commentCard.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            }
        }
        else
        {
            levelImg.sprite = SelectionManager.Instance.levelButtonHierarchy[3];
        }
    }

}
