/*
 * Activates every object in gameObjects once the scene's scr_orbitCamera raises OnIntroDone. That
 * camera must exist when Start runs.
 */
using UnityEngine;

public class scr_activateOnIntroDone : MonoBehaviour 
{
	public GameObject[] gameObjects;

	void Start () 
	{
		var cam = FindObjectOfType<scr_orbitCamera>();
		cam.OnIntroDone += OnIntroDone;
	}

	void OnIntroDone()
	{
		for (int i = 0; i < gameObjects.Length; i++) {
			gameObjects[i].SetActive(true);
		}
	}
}
