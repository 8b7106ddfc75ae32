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
		SceneManager.LoadScene("SelectionScreenParis");
	}

	public GameObject StoreController;

	public GameObject DataController;

	public GameObject StarController;

	public GameObject LevelsInfoController;
}
