/*
 * SaveStore builds an empty XML document and a documents-folder path for the config file, then
 * walks storeRoot's children for StoreItems components. LoadStore is empty.
 */
using UnityEngine;
using System.Xml;

public class _StoreHandler : Singleton<_StoreHandler> {

	public bool inLoadingStore;
	public Transform storeRoot;
	string configFileName = "_StoreHandlerConfig.dat";

	void Start () {
		
	}

	public void SaveStore()
	{
		// While a load is in progress, saving returns at once.
		if (inLoadingStore)
		{
			return;   
		}

		string gridDataPath = MyUtils.pathForDocumentsFile(configFileName);
		XmlDocument gridDocument = new XmlDocument();

		gridDocument.LoadXml("<item><name>StoreHandler</name></item>");
		// RemoveAll clears the parsed name child, so the root element starts empty.
		gridDocument.DocumentElement.RemoveAll();
		

		foreach(Transform store in storeRoot)
		{
			if(store.GetComponent<StoreItems>() != null)
			{
				StoreItems si = store.GetComponent<StoreItems>();
				

			}
		}
	}

	public void LoadStore()
	{
		
	}
}
