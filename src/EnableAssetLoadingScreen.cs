/*
 * Keeps one live instance of this component and, at wake-up, switches on one of four full
 * loading-screen objects chosen by the text of MyConstants.ASSET_LOADING_SCREEN.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnableAssetLoadingScreen : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake to run; any later copy sees it filled and destroys its own
    /// GameObject.
    /// </summary>
    public static EnableAssetLoadingScreen Instance;

    public GameObject DonutLoadingFull;
    public GameObject BurgerLoadingFull;
    public GameObject BreakfastLoadingFull;
    public GameObject SteakLoadingFull;



	// Use this for initialization

    void Awake (){
        if (Instance == null){
            Instance = this;
		}
        else if (Instance != this){
            // Awake continues after this call, so the destroyed copy returns before EnableLoadingScreen.
            Object.DestroyImmediate(this.gameObject);
            return;
        }
        EnableLoadingScreen();
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void EnableLoadingScreen (){
		Debug.Log ("MyConstants.ASSET_LOADING_SCREEN ::: " + MyConstants.ASSET_LOADING_SCREEN);
		// The match is exact and case-sensitive; a value other than the four names shown leaves
		// every screen as it was.
		if (MyConstants.ASSET_LOADING_SCREEN == "Donut") {
				DonutLoadingFull.SetActive (true);
				Debug.Log ("Loading Screen Enabled ");
		} else if (MyConstants.ASSET_LOADING_SCREEN == "Burger") {
				BurgerLoadingFull.SetActive (true);
				Debug.Log ("Loading Screen Enabled ");
		} else if (MyConstants.ASSET_LOADING_SCREEN == "Breakfast") {
				BreakfastLoadingFull.SetActive (true);
				Debug.Log ("Loading Screen Enabled ");
		} else if (MyConstants.ASSET_LOADING_SCREEN == "Steak") {
				SteakLoadingFull.SetActive (true);
				Debug.Log ("Loading Screen Enabled ");
		} 
	}
}
