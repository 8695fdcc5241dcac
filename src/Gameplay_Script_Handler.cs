using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the in-game dialogs that the level asks for.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour
{
	public GameObject objectiveDailoug, levelCompleteDailoug;
	public Text objectiveText;

	public void display_objective_dailoug_InGame(string objective)
	{
		this.objectiveText.text = objective;
		this.objectiveDailoug.SetActive(true);
	}

	public void level_complete_dailoug()
	{
		this.levelCompleteDailoug.SetActive(true);
	}
}
