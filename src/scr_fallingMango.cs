/*
 * Each MangoLanded call plays fruitLoop on the next lowerMangos animator in turn, wrapping round:
 * with three animators, 0, 1, 2, 0.
 */
using UnityEngine;

public class scr_fallingMango : MonoBehaviour 
{
	public Animator[] lowerMangos;
	int index = 0;

	public void MangoLanded()
	{
		lowerMangos[index].Play("fruitLoop");
		index++;
		
		if (index >= lowerMangos.Length)
		{
			index = 0;
		}
	}
}
