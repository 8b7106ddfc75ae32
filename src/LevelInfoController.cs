/*
 * Keeps one LevelInfoController alive across scene loads and holds an Inspector-filled array of
 * LevelInfo records. Awake sets the static Instance or removes a duplicate, and Start marks the
 * survivor DontDestroyOnLoad. Each LevelInfo can write itself to an XML Level element and read
 * itself back. The category field is neither written nor read.
 */
using UnityEngine;
using System.Xml;
using System;

public class LevelInfoController : MonoBehaviour
{
    public LevelInfo[] levels;

    public static LevelInfoController Instance;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // DestroyImmediate removes a duplicate's object at once, so its Start never runs.
            DestroyImmediate(this.gameObject);
        }
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
    }

    [System.Serializable]
    public class LevelInfo
    {

        [SerializeField]
        private int levelId;
        [SerializeField]
        private int subLevelNo;
        [SerializeField]
        private string levelCategory;
        [SerializeField]
        private bool haveGotCommentCard;

        public int LevelID { get { return levelId; } set { levelId = value; } }
        public int SubLevelNo { get { return subLevelNo; } set { subLevelNo = value; } }
        public string LevelCategory { get { return levelCategory; } set { levelCategory = value; } }
        public bool HaveGotCommentCard { get { return haveGotCommentCard; } set { haveGotCommentCard = value; } }

        /// <summary>
        /// Appends to DocumentElement, so the document must already have a root element.
        /// </summary>
        public void SaveLevels(XmlDocument d)
        {
            XmlElement e = d.CreateElement("Level");
            e.SetAttribute("LevelID", LevelID.ToString());
            e.SetAttribute("SubLevelNo", SubLevelNo.ToString());
            e.SetAttribute("HaveGotCommentCard", HaveGotCommentCard.ToString());
            d.DocumentElement.AppendChild(e);
        }

        /// <summary>
        /// GetAttribute returns an empty string for a missing attribute, which makes int.Parse or
        /// Boolean.Parse throw; Boolean.Parse accepts the "True"/"False" text that SaveLevels
        /// writes.
        /// </summary>
        public void LoadLevels(XmlElement e)
        {
            LevelID = int.Parse(e.GetAttribute("LevelID"));
            SubLevelNo = int.Parse(e.GetAttribute("SubLevelNo"));
            HaveGotCommentCard = Boolean.Parse(e.GetAttribute("HaveGotCommentCard"));
        }
    }

    
}
