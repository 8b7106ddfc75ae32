using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Singleton holding the achievements' progress; survives scene loads and writes it to an XML file
/// in the documents folder. Achievement ids start at 1, so id 1 is AchivementsArray[0].
/// </summary>
public class AchievementController : MonoBehaviour
{
    public static AchievementController Instance;

    public string configFilename = "AchievementsConfig.dat";
    /// <summary>
    /// Set while LoadAcievements runs so a save during the load writes nothing.
    /// </summary>
    public bool inLoading;

    public Achievement[] AchivementsArray;

    [Serializable]
    public class Achievement
    {
        public string TagLine;
        /// <summary>
        /// The achievement is reached once CurrentTarget is at least Goal.
        /// </summary>
        public int Goal;
        public int CurrentTarget;
        /// <summary>
        /// Set once the reached achievement has been announced, so it is announced only once.
        /// </summary>
        public bool IsNotifyAchievement;

        /// <summary>
        /// Only the progress is written; TagLine and Goal come from the scene.
        /// </summary>
        public void SaveAchievementItem(XmlDocument d)
        {
            XmlElement achievement = d.CreateElement("Achievement");
            achievement.SetAttribute("CurrentTarget", CurrentTarget.ToString());
            achievement.SetAttribute("IsNotifyAchievement", IsNotifyAchievement.ToString());
            d.DocumentElement.AppendChild(achievement);
        }

        public void LoadAchievementItem(XmlElement e)
        {
            CurrentTarget = int.Parse(e.GetAttribute("CurrentTarget"));
            IsNotifyAchievement = bool.Parse(e.GetAttribute("IsNotifyAchievement"));
        }
    }

    /// <summary>
    /// Keeps the first instance; any later duplicate destroys its own GameObject immediately.
    /// </summary>
    void Awake()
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

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Rebuilds the whole file from AchivementsArray each time; returns early during a load.
    /// Callers pass 1, and the value does not change what is written.
    /// </summary>
    public void SaveAchievements(int saveNo)
    {
        if (inLoading)
        {
            return;
        }

        string filePath = MyUtils.pathForDocumentsFile(configFilename);

        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<item><name>AchievementsConfig</name></item>");
        doc.DocumentElement.RemoveAll();

        for (int i = 0; i < AchivementsArray.Length; i++)
        {
            AchivementsArray[i].SaveAchievementItem(doc);
        }

        doc.Save(filePath);
    }

    /// <summary>
    /// Creates the file from the scene values on first run, then overwrites the array entries from
    /// it in file order.
    /// </summary>
    public void LoadAcievements()
    {
        string filePath = MyUtils.pathForDocumentsFile(configFilename);
        if (!File.Exists(filePath))
        {
            SaveAchievements(1);
        }

        inLoading = true;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(filePath);

        XmlElement root = xmlDoc.DocumentElement;
        int achievementNo = 0;
        foreach (XmlNode node in root.ChildNodes)
        {
            if (node.Name == "Achievement" && achievementNo < AchivementsArray.Length)
            {
                AchivementsArray[achievementNo].LoadAchievementItem((XmlElement)node);
                achievementNo++;
            }
        }

        inLoading = false;
    }

    /// <summary>
    /// Ids (1-based) of the achievements that have reached their goal and are not announced yet,
    /// in id order.
    /// </summary>
    public List<int> NotifyAchievements()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < AchivementsArray.Length; i++)
        {
            if (AchivementsArray[i].CurrentTarget >= AchivementsArray[i].Goal && !AchivementsArray[i].IsNotifyAchievement)
            {
                list.Add(i + 1);
            }
        }
        return list;
    }
}
