/*
 * Sets up a level in bike mode when mode2 is set, or in fps mode otherwise, and later switches the
 * level to the bike. Start copies this level's kill count into the shared
 * GameConstants.totalEnemies. Once that shared count reads zero, Update starts enemyCarEnable a
 * single time. That coroutine wakes the enemy cars and then runs switchMode, which fades the
 * screen and swaps the fps objects for the bike objects. enemyCarChased counts chased cars until
 * the level-complete dialog opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LevelController : MonoBehaviour
{
	public bool enemyActivation;
	public GameObject enemiesObject;
	public GameObject GameplayScript;
	public GameObject tutorialTexts; // tutorial text
	public GameObject Canvas; //camvas of game
	public GameObject fpsButtons, bikeButtons; // buttons of bike and fps
	public GameObject blackEffect;
	public GameObject fpsComplete, fpsEnemies, bikeComplete,bikeCamera,mapComplete; // gameobjects enable/disable
	public GameObject[] enemyCar; // all anemy cars
	public int totalEnemyCars=1;
	public int totalEnemies = 0; // total enemies to be killed
	/// <summary>
	/// Counts calls to enemyCarChased and is compared with totalEnemyCars.
	/// </summary>
	int totalCarChased;
	/// <summary>
	/// Set once enemyCarEnable has started, so Update does not start it again on every frame.
	/// </summary>
	bool modeCheck;

	public string customObjective;

	public GameObject carCam,spawnpos;

	public bool mode2;
	// Use this for initialization	
	private void Awake()
	{

		if (this.mode2)
		{
			//init bike mode
			this.bikeCamera.SetActive(true);
			this.bikeButtons.SetActive(true);
			this.mapComplete.SetActive(true);

			this.fpsButtons.SetActive(false);
			this.bikeComplete.SetActive(true);
			// The first child of fpsComplete is placed at spawnpos in both branches.
			this.fpsComplete.transform.GetChild(0).gameObject.transform.position = spawnpos.transform.position;
			this.fpsComplete.transform.GetChild(0).gameObject.transform.rotation = spawnpos.transform.rotation;
		}
		else
		{
			//init fps mode
			this.fpsButtons.SetActive(true);
			this.fpsComplete.SetActive(true);
			this.fpsComplete.transform.GetChild(0).gameObject.transform.position = spawnpos.transform.position;
			this.fpsComplete.transform.GetChild(0).gameObject.transform.rotation = spawnpos.transform.rotation;

			this.bikeButtons.SetActive(false);
			this.mapComplete.SetActive(false);
		}

	}
	void Start()
	{
		// If totalEnemies is left at 0, the shared count becomes zero here, so the first Update
		// starts the enemy cars at once.
		GameConstants.totalEnemies = totalEnemies;
	}

	void Update()
	{
		// While the flag is set, this activates enemiesObject again on every frame.
		if (this.enemyActivation)
		{
			enemiesObject.SetActive(true);
		}

		if (GameConstants.totalEnemies == 0 && this.modeCheck == false)
		{
			StartCoroutine(this.enemyCarEnable());
			this.modeCheck=true;
		}
	}

	IEnumerator switchMode()
	{
		Debug.Log("In switch Mode");
		Animator anim = blackEffect.GetComponent<Animator>();
		anim.SetBool("check", true);
		fpsButtons.SetActive(false);

		// From here the view swaps to the bike after 1 s, the fade clears after 2 more s, and
		// carCam drops after 2 more s, about 5 s in all.
		yield return new WaitForSeconds(1);
		this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		this.carCam.SetActive(true);
		fpsComplete.SetActive(false);
		bikeComplete.SetActive(true);
		bikeCamera.SetActive(true);

		yield return new WaitForSeconds(2);

		anim.SetBool("check", false);
		fpsButtons.SetActive(false);
		yield return new WaitForSeconds(2);
		this.carCam.SetActive(false);

		 GameplayScript.GetComponent<Gameplay_Script_Handler>().display_objective_dailoug_InGame(this.customObjective);

		bikeButtons.SetActive(true);

		this.mapComplete.SetActive(true);


	}

	public void is_Parking()
	{
		
		// Hides the bike camera, objects and buttons set up by switchMode or Awake, and brings
		// back the fps buttons.
		this.bikeCamera.SetActive(false);
		this.bikeComplete.SetActive(false);
this.bikeButtons.SetActive(false);
this.fpsButtons.SetActive(true);

	}


	IEnumerator enemyCarEnable()
	{

		for (int a = 0; a < enemyCar.Length; a++)
		{
			// Each car needs all four components; a missing one makes GetComponent return null and
			// throws.
			enemyCar[a].GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
			enemyCar[a].GetComponent<EnemyCarAI>().enabled = true;
			enemyCar[a].GetComponent<TireRotationScript>().enabled = true;

			enemyCar[a].GetComponent<EnemyDamage>().enabled = true;
		}


		// Gives the cars 2 s of movement before switchMode starts.
		yield return new WaitForSeconds(2);

		StartCoroutine(switchMode());

	}

	public void enemyCarChased()
	{
		this.totalCarChased+=1;
		// With totalEnemyCars at 3, the first two calls show the chase prompt and the third opens
		// the level-complete dialog, as does every later call.
		if(this.totalCarChased >= this.totalEnemyCars){
			//level complete
			 GameplayScript.GetComponent<Gameplay_Script_Handler>().level_complete_dailoug();
		}else{
			this.tutorialTexts.GetComponent<Text>().text = "Chase The Other Car.";
			StartCoroutine(showTheText());

		}
	}

	IEnumerator showTheText()
	{
		this.tutorialTexts.SetActive(true);
		// Keeps the prompt visible for 1.5 s.
		yield return new WaitForSeconds(1.5f);
		this.tutorialTexts.SetActive(false);
		
	}
}
