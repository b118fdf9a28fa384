/*
 * Polls GameStateManager.isLoading every 0.01 s, then shows the stored user picture and name.
 * Names longer than 18 characters are cut to 18 and given "...", so a 20-character name becomes 21
 * characters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TempLead : MonoBehaviour {
	
	public RawImage slika;
	public Text ime;
	
	void Start () 
	{
		StartCoroutine(updateScore());
	}
	
	void Update () 
	{
	}
	
	IEnumerator updateScore()
	{
		while (GameStateManager.isLoading)
		{
			yield return new WaitForSeconds(0.01f);
		}
		
		slika.texture = GameStateManager.UserTexture;
		ime.text = GameStateManager.Username;
		if (ime.text.Length > 18)
		{
			string skratiIme = ime.text.Substring(0, 18);
			ime.text = skratiIme + "...";
		}
	}
}
