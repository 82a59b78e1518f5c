/*
 * Drives a level-selection screen. On start it makes sure at least level 1 is recorded as
 * unlocked, enables that many level buttons, and wires each child button of LevelsParent to the
 * public method named Level plus its one-based position. Each LevelN method saves the chosen
 * number. Only when that number is within the unlocked count does it show the loading panel and
 * start a coroutine that switches scenes after two seconds. The Escape key and BackButton take the
 * same delayed path back to the vehicle selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Reflection;

public class CanvasLS : MonoBehaviour {
	public Transform LevelsParent;
	public Transform loading;
	public Transform lockDialog;

	/// <summary>
	/// Level number of the last button pressed; LoadLevel reads it after the press, so it must be
	/// set before the coroutine starts.
	/// </summary>
	int selectedLevel;
	/// <summary>
	/// Count of unlocked levels, cached once in Start; level N is playable when N is at most this
	/// value, so 3 allows Level1 to Level3.
	/// </summary>
	int unlockLevelNum;
	Type classType;
	void Start(){
		GoogleAnalytics.instance.LogScreen ("LevelSelection");
		classType=GetType();
		// GetInt returns 0 for a key never saved, so a first run stores 1 and Level1 is always
		// playable.
		if(PlayerPrefs.GetInt("UnlockedLevel")==0){
			PlayerPrefs.SetInt("UnlockedLevel",1);
			unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");
		}
		else unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");

		// Buttons are matched to levels by child order: with UnlockedLevel 3, children 0, 1 and 2
		// become interactable and the rest keep the state the scene gave them.
		for(int i=0;i<PlayerPrefs.GetInt("UnlockedLevel");i++)
			LevelsParent.GetChild(i).GetComponent<Button>().interactable=true;

		for(int i=0;i<LevelsParent.childCount;i++){
			// Child i is bound to the method Level(i+1), so child 0 calls Level1 and child 19
			// calls Level20; methodInfo is declared inside the loop so each listener captures its
			// own method.
			MethodInfo methodInfo=classType.GetMethod("Level"+(i+1).ToString());

			LevelsParent.GetChild(i).GetComponent<Button>().onClick.AddListener(()=>{
				// Invoke with a null argument list matches the parameterless LevelN methods.
				methodInfo.Invoke(this,null);
			});
		}
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape))
			BackButton ();
	}
	public void Level1 ()
	{
		print ("Leeb");
		selectedLevel=1;
		// The Level key is written before the unlock check, so pressing a locked button still
		// saves its number while nothing else happens; with two levels unlocked, Level3 stores
		// Level 3 and returns.
		PlayerPrefs.SetInt ("Level", selectedLevel);
		// Only unlocked levels reach the loading panel and the scene change; the same pattern
		// repeats in every LevelN method below with its own number.
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level2 ()
	{
		selectedLevel=2;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level3 ()
	{
		selectedLevel=3;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level4 ()
	{
		selectedLevel=4;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level5 ()
	{
		selectedLevel=5;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level6 ()
	{
		selectedLevel=6;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level7 ()
	{
		selectedLevel=7;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level8 ()
	{
		selectedLevel=8;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level9 ()
	{
		selectedLevel=9;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level10 ()
	{
		selectedLevel=10;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level11 ()
	{
		selectedLevel=11;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level12 ()
	{
		selectedLevel=12;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level13 ()
	{
		selectedLevel=13;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level14 ()
	{
		selectedLevel=14;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level15 ()
	{
		selectedLevel=15;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level16 ()
	{
		selectedLevel=16;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level17 ()
	{
		selectedLevel=17;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level18 ()
	{
		selectedLevel=18;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level19 ()
	{
		selectedLevel=19;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	public void Level20 ()
	{
		selectedLevel=20;
		PlayerPrefs.SetInt ("Level", selectedLevel);
		if(unlockLevelNum>=selectedLevel){
			loading.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Condition", selectedLevel);
			StartCoroutine (LoadLevel ());
		}
	}
	/// <summary>
	/// Also called from Update on Escape; shows the loading panel and leaves for the vehicle
	/// selection scene after the two-second wait in LoadMain.
	/// </summary>
	public void BackButton(){
		loading.gameObject.SetActive (true);
		StartCoroutine (LoadMain ());
	}
	IEnumerator LoadMain(){
		yield return new WaitForSeconds (2);
		Application.LoadLevel ("VehicleSelection");
	}
	/// <summary>
	/// Every level loads the same scene named Level1; the chosen number travels only through the
	/// saved Level, Condition and LevelCondition keys, the last written here before the wait.
	/// </summary>
	IEnumerator LoadLevel(){
		PlayerPrefs.SetInt ("LevelCondition", selectedLevel);
		yield return new WaitForSeconds (2);
		Application.LoadLevel ("Level1");
	}
}
