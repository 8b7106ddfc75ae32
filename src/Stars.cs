/*
 * Holds one star tier's unlock level, its card requirement, the levels it covers and its silver
 * and gold progress. It writes or reads that progress as one "Stars" XML element with four
 * attributes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class Stars : MonoBehaviour
{
    public int UnlockInLevel;

    [SerializeField] private int silverCount;
    [SerializeField] private int goldCount;
    [SerializeField] private bool silverUpgraded;
    [SerializeField] private bool goldUpgraded;

    public int SilverCount { get => silverCount; set => silverCount = value; }
    public int GoldCount { get => goldCount; set => goldCount = value; }
    public bool SilverUpgraded { get => silverUpgraded; set => silverUpgraded = value; }
    public bool GoldUpgraded { get => goldUpgraded; set => goldUpgraded = value; }

    public int CommentCardsNeeded;
    /// <summary>
    /// Its length is the count needed for silver or gold, and each entry must carry a Level
    /// component.
    /// </summary>
    public RectTransform[] LevelRange;
    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Appends to the root element, so each call adds one more Stars element; booleans are written
    /// as True or False.
    /// </summary>
    public void SaveStarsItem(XmlDocument d)
    {
        XmlElement itemNode = d.CreateElement("Stars");
        itemNode.SetAttribute("SilverCount", SilverCount.ToString());
        itemNode.SetAttribute("GoldCount", GoldCount.ToString());
        itemNode.SetAttribute("SilverUpgraded", SilverUpgraded.ToString());
        itemNode.SetAttribute("GoldUpgraded", GoldUpgraded.ToString());
        d.DocumentElement.AppendChild(itemNode);
    }

    /// <summary>
    /// All four attributes must parse; a missing one makes Parse throw, leaving any fields already
    /// read set.
    /// </summary>
    public void LoadStarsItem(XmlElement e)
    {
        SilverCount = int.Parse(e.GetAttribute("SilverCount"));
        GoldCount = int.Parse(e.GetAttribute("GoldCount"));
        SilverUpgraded = bool.Parse(e.GetAttribute("SilverUpgraded"));
        GoldUpgraded = bool.Parse(e.GetAttribute("GoldUpgraded"));
    }
}
