/*
 * Destroys the object it sits on five seconds of game time after Start.
 */
using UnityEngine;
using System.Collections;

public class SelfDestroy : MonoBehaviour
{
    void Start()
	{
		StartCoroutine (SelfBang ());
	}
	
	IEnumerator SelfBang()
	{
		yield return new WaitForSeconds (5);
		Destroy (this.gameObject);
	}
}
