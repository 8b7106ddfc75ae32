/*
 * Holds the store's item list as a singleton that survives scene loads, and writes it to or reads
 * it from an XML file named by configFileName in the documents folder. SaveStore builds an item
 * root and asks each Store entry to append its own Store element. LoadStore walks the file's Store
 * elements and hands each one to the array entry at the same position. The inLoading flag links
 * the two: it is set while a load runs, and SaveStore returns without writing while it is set.
 * Only the nine numeric attributes go to disk; the upgrade tables stay as set on the component.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using Firebase;
using Firebase.Analytics;

public class StoreController : MonoBehaviour {
	#region VARIABLES
	#region OTHER
	public string configFileName;
	public bool inLoading;
	#endregion

	#region STORE
	/// <summary>
	/// StoreItems and StoreManager use an item's ID as the index into this array, and loading fills
	/// it in file order, so all three orders must agree.
	/// </summary>
	public Store[] StoreItemArray;

	#region STORE CLASS
	[System.Serializable]
	public class Store {
		#region PRIVATE
		[SerializeField]
		private int id;
		[SerializeField]
		private int currentUpgradeLevel;
		[SerializeField]
		private int unlockInLevel;
		[SerializeField]
		private int initialCoins;
		[SerializeField]
		private int initialQuantity;
		[SerializeField]
		private int initialTimer;
		[SerializeField]
		private int finalCoins;
		[SerializeField]
		private int finalQuantity;
		[SerializeField]
		private int finalTimer;
		#endregion

		#region UPGRADE CLASS
		[System.Serializable]
		public class Upgrade {
			#region VARIABLES
			public int cost;
			public SubItem[] subItem;
			#region SUB ITEM CLASS
			[System.Serializable]
			public class SubItem {
				public string type;
				public int amount;
			}
			#endregion
			#endregion
		}
		#endregion

		#region PROPERTIES
		#region PUBLIC
		public int ID {
			get{ return id; }
			set{ id = value; }
		}
		public int CurrentUpgradeLevel {
			get{ return currentUpgradeLevel; }
			set{ currentUpgradeLevel = value; }
		}
		public int UnlockInLevel {
			get{ return unlockInLevel; }
			set{ unlockInLevel = value; }
		}
		public int InitialCoins {
			get{ return initialCoins; }
			set{ initialCoins = value; }
		}
		public int InitialQuantity {
			get{ return initialQuantity; }
			set{ initialQuantity = value; }
		}
		public int InitialTimer {
			get{ return initialTimer; }
			set{ initialTimer = value; }
		}
		public int FinalCoins {
			get{ return finalCoins; }
			set{ finalCoins = value; }
		}
		public int FinalQuantity {
			get{ return finalQuantity; }
			set{ finalQuantity = value; }
		}
		public int FinalTimer {
			get{ return finalTimer; }
			set{ finalTimer = value; }
		}
		#endregion
		#endregion

		#region VARIABLES
		/// <summary>
		/// Upgrade steps in order. CurrentUpgradeLevel indexes the next step to buy, and a level
		/// equal to the length means fully upgraded. This table is not written by SaveStoreItem.
		/// </summary>
		public Upgrade[] upgrade;
		#endregion

		#region STORE REALITED FUNCTIONS
		/// <summary>
		/// Appends one Store element to the document's root, with every numeric field as a string
		/// attribute; storeItemNo is not written into the element.
		/// </summary>
		public void SaveStoreItem (XmlDocument d, int storeItemNo) {
			Debug.Log ("9");
			XmlElement store = d.CreateElement ("Store");
			store.SetAttribute ("ID", ID.ToString());
			store.SetAttribute ("CurrentUpgradeLevel", CurrentUpgradeLevel.ToString());
			store.SetAttribute ("UnlockInLevel", UnlockInLevel.ToString());
			store.SetAttribute ("InitialCoins", InitialCoins.ToString());
			store.SetAttribute ("InitialQuantity", InitialQuantity.ToString());
			store.SetAttribute ("InitialTimer", InitialTimer.ToString());
			store.SetAttribute ("FinalCoins", FinalCoins.ToString());
			store.SetAttribute ("FinalQuantity", FinalQuantity.ToString());
			store.SetAttribute ("FinalTimer", FinalTimer.ToString());

			d.DocumentElement.AppendChild (store);
		}

		/// <summary>
		/// Reads back the attributes SaveStoreItem writes. int.Parse throws if one is missing or
		/// not a number, and the exception leaves LoadStore through its finally block.
		/// </summary>
		public void LoadStoreItem (XmlElement e, int StoreItemNo) {
			ID = int.Parse (e.GetAttribute ("ID"));
			CurrentUpgradeLevel = int.Parse (e.GetAttribute ("CurrentUpgradeLevel"));
			UnlockInLevel = int.Parse (e.GetAttribute ("UnlockInLevel"));
			InitialCoins = int.Parse (e.GetAttribute ("InitialCoins"));
			InitialQuantity = int.Parse (e.GetAttribute ("InitialQuantity"));
			InitialTimer = int.Parse (e.GetAttribute ("InitialTimer"));
			FinalCoins = int.Parse (e.GetAttribute ("FinalCoins"));
			FinalQuantity = int.Parse (e.GetAttribute ("FinalQuantity"));
			FinalTimer = int.Parse (e.GetAttribute ("FinalTimer"));
		}
		#endregion
	}
	#endregion
	#endregion
	#endregion

	#region SINGLETON
	public static StoreController Instance;
	#endregion

	#region UNITY FUNCTIONS
	/// <summary>
	/// The first instance becomes Instance; any later copy destroys its own object at once, so a
	/// scene that also contains this component keeps the original.
	/// </summary>
	private void Awake () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			DestroyImmediate (gameObject);
		}
	}

	private void Start () {
		// Keeps the surviving object alive across scene loads, so the loaded store data stays in
		// memory.
		DontDestroyOnLoad (gameObject);
	}

	private void Update ()
	{
		
	}
	#endregion

	#region STORE REALITED FUNCTIONS
	public void SaveStore () {
		// Skipped while LoadStore is filling the array, so the file is not rewritten from partly
		// loaded entries.
		if (inLoading) {
			return;
		}

		Debug.Log ("4");
		string filePath = MyUtils.pathForDocumentsFile (configFileName);

		XmlDocument doc = new XmlDocument ();
		doc.LoadXml ("<item><name>StoreItemConfig</name></item>");

		// The parsed root is kept but its children are removed, leaving an empty item element that
		// each entry then appends to.
		doc.DocumentElement.RemoveAll ();

		Debug.Log ("5");

		for (int i = 0; i < StoreItemArray.Length; i++) {
			StoreItemArray [i].SaveStoreItem (doc, i);
		}

		doc.Save (filePath);
	}

	public void LoadStore () {
		string filePath = MyUtils.pathForDocumentsFile (configFileName);
		// With no file yet, the current array is written first so the load below has something to
		// read; inLoading is still false here, so this save runs.
		if (!File.Exists (filePath)) {
			SaveStore ();
		}

		inLoading = true;

		// A file that fails to load still ends the load, so later saves are written.
		try {
			XmlDocument xmlDoc = new XmlDocument();
			// Stops the XML loader from resolving external resources referenced by the file.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load (filePath);

			if (xmlDoc != null) {        
				XmlElement root = xmlDoc.DocumentElement;
				XmlNodeList nodeList = root.ChildNodes;

				int StoreItemNo = 0;

				// StoreItemNo counts only Store elements, so the n-th Store element in the file
				// fills StoreItemArray[n], whatever other elements lie between them.
				foreach (XmlElement e in nodeList)
				{
					if (e.Name == "Store") {
						Store currentItem = StoreItemArray [StoreItemNo];
						currentItem.LoadStoreItem (e, StoreItemNo);
						StoreItemNo++;
					}
				}
			}
		} finally {
			inLoading = false;
		}
	}
	#endregion
}
