/*
 * A MonoBehaviour whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;
using TMPro;

public class KeyRebinder : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
