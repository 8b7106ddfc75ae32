/*
 * Persistent singleton that saves and loads level progress as an XML file in the documents folder;
 * each level writes and reads its own element.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using UnityEngine.UI;
using ConsoliDLL;


public class DataControl : MonoBehaviour
{

	// Public
	public static DataControl Instance;
	public string configFilename;
	public bool InLoading = false;

	void Awake()
	{
		//Singletone
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			// A later instance destroys its whole GameObject at once, leaving the first as
			// Instance.
			DestroyImmediate(gameObject);					//destroy newest  
		}

	}

	void Start()
	{
		DontDestroyOnLoad(this);
	}

	void Update()
	{

	}

	public void SaveGame()
	{
		// Skipped while LoadGame is parsing, so no save rewrites the file mid-load.
		if (InLoading)
		{
			return;
		}

		string path = MyUtils.pathForDocumentsFile(configFilename);

		//creating instant of xml document
		XmlDocument doc = new XmlDocument();
		doc.LoadXml("<item><name>LevelsConfig</name></item>");
		// Clears the placeholder children, leaving an empty root that each level appends to.
		doc.DocumentElement.RemoveAll();

		//Saving Level data
		for (int i = 0; i < LevelInfoController.Instance.levels.Length; i++)
		{
			LevelInfoController.Instance.levels[i].SaveLevels(doc);
		}
		doc.Save(path);
	}

	public void LoadGame()
	{
		var filePath = MyUtils.pathForDocumentsFile(configFilename);

		if (!File.Exists(filePath))
		{
			// On a first run this writes a file from the current level data, so the load below has
			// something to read.
			SaveGame();
		}

		InLoading = true;
		try
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities aren't fetched.
			xmlDoc.XmlResolver = null;

			xmlDoc.Load(filePath);


			if (xmlDoc != null)
			{
				XmlElement root = xmlDoc.DocumentElement;
				XmlNodeList levelsNodeList = root.ChildNodes;

				int i = 0;
				foreach (XmlElement levels in levelsNodeList)
				{
					// Level elements are matched to levels by position; other names are skipped
					// without advancing i.
					if (levels.Name == "Level")
					{
						LevelInfoController.Instance.levels[i].LoadLevels(levels);
						i++;
					}
				}
			}
		}
		finally
		{
			// Reset even if parsing throws, so later saves aren't blocked.
			InLoading = false;
		}

	}
}
