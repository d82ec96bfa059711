/*
 * Every frame starts a coroutine, picked by Dengg's current active state, that sets Dengg to the
 * opposite state half a second later, so the object keeps switching on and off.
 */
using UnityEngine;
using System.Collections;

public class LightBlinker : MonoBehaviour {
	public GameObject Dengg;

	void Update () {
		if(Dengg.activeSelf)
		{
			StartCoroutine("TurnOff");
		}
		if(!Dengg.activeSelf)
		{
			StartCoroutine("TurnOn");
		}
	
	}
    IEnumerator TurnOff()
    {
		yield return new WaitForSeconds(0.5f);
		Dengg.SetActive(false);
	}
	IEnumerator TurnOn()
	{
		yield return new WaitForSeconds(0.5f);
		Dengg.SetActive(true);
	}
}
