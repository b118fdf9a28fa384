/*
 * Spins the attached UI element at 200 degrees per second. If GameStateManager.isLoadingScores is
 * still true 4 seconds after it is enabled, the button is shown; disabling hides it again.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour 
{
	public GameObject button;
	
	void OnEnable()
	{
		StartCoroutine(ShowExitButton());
	}

	void OnDisable()
	{
		button.SetActive(false);
	}

	void Update()
	{
		GetComponent<RectTransform>().Rotate(Vector3.back * Time.deltaTime * 200);
	}

	IEnumerator ShowExitButton()
	{
		yield return new WaitForSeconds(4);
		if (GameStateManager.isLoadingScores)
		{
			button.SetActive(true);
		}
	}
}
