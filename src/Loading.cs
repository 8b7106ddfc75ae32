/*
 * Loading screen for a scene. ChangeScene, which the A key can also trigger, starts a single async
 * load of sceneName. Each frame, the load's progress is shown on the fill image and as a
 * percentage label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 

public class Loading : Singleton<Loading>
{
	public Text loadingText;
	public string sceneName;
	private bool loadScene = false;
	public Image fill;
	public static int jugar;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(Input.GetKeyUp(KeyCode.A))
		{
			ChangeScene();
			
		}
	}
	
	public void ChangeScene()
	{
		// Nothing ever sets loadScene back to false, so only the first call starts a load.
		if (loadScene)
			return;
		loadScene = true;
		loadingText.text = "Loading...";
        StartCoroutine(LoadNewScene());
        
	}

    IEnumerator LoadNewScene()
    {

        AsyncOperation asyncc = SceneManager.LoadSceneAsync(sceneName);

        while (!asyncc.isDone)
        {
            // Unity reports load progress only up to 0.9 until the scene activates, so dividing by
            // 0.9 maps that range onto 0 to 1. For example, 0.45 shows as 50%.
            float progress = Mathf.Clamp01(asyncc.progress / 0.9f);
            fill.fillAmount = progress;

            int value = (int)(progress * 100f);
            loadingText.text = value.ToString() + "%";
            yield return null;
        }
    }
}
