using UnityEngine;
using UnityEngine.SceneManagement;

public class TempScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The four controller objects are destroyed before the load. SelectionScreenParis must be
	/// listed in the build settings.
	/// </summary>
	public void ChangeScene()
	{
		DestroyImmediate(this.StoreController);
		DestroyImmediate(this.StarController);
		DestroyImmediate(this.DataController);
		DestroyImmediate(this.LevelsInfoController);
		// On a later visit the map's own copies have already destroyed themselves for the kept
		// ones, so the kept ones are destroyed too.
		if (global::StoreController.Instance != null) DestroyImmediate(global::StoreController.Instance.gameObject);
		if (DataControl.Instance != null) DestroyImmediate(DataControl.Instance.gameObject);
		if (LevelInfoController.Instance != null) DestroyImmediate(LevelInfoController.Instance.gameObject);
		SceneManager.LoadScene("SelectionScreenParis");
	}

	public GameObject StoreController;

	public GameObject DataController;

	public GameObject StarController;

	public GameObject LevelsInfoController;
}
