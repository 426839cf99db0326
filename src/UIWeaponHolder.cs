/*
 * Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class UIWeaponHolder : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		
	}
}
