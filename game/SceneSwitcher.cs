/*
 * Switches between menu panels inside one scene by toggling their active state rather than loading
 * Unity scenes. Start reads the saved cash and rank into GameConstants, fills the two header
 * texts, hides every panel, then shows either level selection or the main menu. Each Load method
 * stores the outgoing panel's name in prevSceneName, deactivates that panel and activates the
 * target.
 */
using UnityEngine;
using System.Collections;

public class SceneSwitcher : MonoBehaviour
{
    public GameObject MainMenuScene;
    public GameObject LevelSelectionScene;
    public GameObject WeaponSelectionScene;
    public GameObject MoreScene;
    public string prevSceneName ;
	private TextMesh text_cash, text_rank;
    public GameObject LoadingBackground;
	void Start ()
	{
        GameConstants.totalCash = PlayerPrefs.GetInt("totalcash", 0);
        GameConstants.rank = PlayerPrefs.GetInt("rank", 0);
		text_cash = GameObject.Find ("text_total_cash").GetComponent<TextMesh>();
		text_rank = GameObject.Find ("text_total_rank").GetComponent<TextMesh>();
		text_cash.text = GameConstants.totalCash.ToString("n0");
        // The rank label shows the saved unlockedlevels count, defaulting to 1, not the
        // GameConstants.rank value read just above.
        text_rank.text = PlayerPrefs.GetInt("unlockedlevels", 1) + "";
        LoadingBackground.SetActive(false);
        MainMenuScene.SetActive(false);
        LevelSelectionScene.SetActive(false);
        WeaponSelectionScene.SetActive(false);
        MoreScene.SetActive(false);
        // If GameConstants.Action is 1 when this runs, level selection opens directly. Action is
        // then reset to 0, so a later load starts at the main menu.
        if (GameConstants.Action == 1)
        {
            LevelSelectionScene.SetActive(true);
        }
        else
        {
            MainMenuScene.SetActive(true);
        }
	    GameConstants.Action = 0;
    }

    public void ShowLoading(bool s)
    {
            LoadingBackground.SetActive(s);
    }

	
	public void LoadMainMenuScene (GameObject currentScene) 
    {
        prevSceneName = currentScene.name;
		currentScene.SetActive(false);    
	    MainMenuScene.SetActive(true);
	}

    public void LoadLevelSelectionScene(GameObject currentScene) 
    {
        prevSceneName = currentScene.name;
        currentScene.SetActive(false);
        LevelSelectionScene.SetActive(true);
    }

    public void LoadWeaponSelectionScene(GameObject currentScene)
    {
        prevSceneName = currentScene.name;
        currentScene.SetActive(false);
        WeaponSelectionScene.SetActive(true);
        if(GameConstants.recommendedWeapon!=-1)
        	StartCoroutine(showRecommendation());
    }

    /// <summary>
    /// This only hides the current panel; no panel is activated here.
    /// </summary>
    public void LoadGamePlayScene(GameObject currentScene)
    {
        prevSceneName = currentScene.name;
        currentScene.SetActive(false);
    }

    public void LoadMoreScene(GameObject currentScene)
    {
        prevSceneName = currentScene.name;
        currentScene.SetActive(false);
        MoreScene.SetActive(true);
    }

    public GameObject GetMainMenuScene()
    {
        return MainMenuScene;
    }

    public GameObject GetLevelSelectionScene()
    {
        return LevelSelectionScene;
    }

    public GameObject GetWeaponSelectionScene()
    {
        return WeaponSelectionScene;
    }

    public GameObject GetMoreScene()
    {
        return MoreScene;
    }
    
    IEnumerator showRecommendation()
    {
    	// The wait lets at least one frame pass after the weapon panel is activated before the
    	// message reaches WeaponSelectionScript.
    	yield return new WaitForSeconds(0.01f);
    	WeaponSelectionScene.GetComponentInChildren<WeaponSelectionScript>().SendMessage("showRecommendedGun",GameConstants.recommendedWeapon);
    }
}
