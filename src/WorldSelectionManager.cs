using UnityEngine;

/// <summary>
/// Each button shows its loading screen before the scene change starts.
/// </summary>
public class WorldSelectionManager : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void WorldClicked(GameObject WorldLoadingGO)
    {
        WorldLoadingGO.SetActive(true);
        Loading.Instance.ChangeScene();
    }


    public void HomeClicked(GameObject homeLoadingScreen) {
        homeLoadingScreen.SetActive(true);
        Loading.Instance.ChangeScene();
    }
}
