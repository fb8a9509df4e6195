/*
 * Loads a scene by its build index, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Navigator: MonoBehaviour
{
	public void NavigateTo(int level)
	{
		SceneManager.LoadScene(level);
	}
}
