/*
 * Subtracts decremento from tempo every frame and destroys the object once tempo drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Autodistruzione : MonoBehaviour {
	[SerializeField] private float tempo;
	[SerializeField] private float decremento;
	void Update ()
	{
		tempo -= decremento;
		if (tempo < 0) {
			Destroy(gameObject);
		}
	}
}
