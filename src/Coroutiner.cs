/*
 * Runs a coroutine from code that has no MonoBehaviour of its own. Each call creates a new host
 * object that survives scene loads, runs the enumerator to completion and then destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class Coroutiner  {
	
	public static Coroutine StartCoroutine(IEnumerator iterationResult)
	{
		var go = new GameObject("Coroutiner");
		CoroutinerInstance coroutinerInstance = go.AddComponent (typeof(CoroutinerInstance)) as CoroutinerInstance;
		
		return coroutinerInstance.ProcessWork(iterationResult);
	}

}



public class CoroutinerInstance : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	public Coroutine ProcessWork(IEnumerator iterationResult) {
		return StartCoroutine(DestroyWhenComplete(iterationResult));
	}
	public IEnumerator DestroyWhenComplete(IEnumerator iterationResult) {
		yield return StartCoroutine(iterationResult);
		
		Destroy(this.gameObject);
	}
}
