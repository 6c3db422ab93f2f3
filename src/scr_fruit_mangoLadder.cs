/*
 * Plays fruitLoop on this object's Animator, either on enable when playAuto is set or when Play is
 * called. DumpMangos starts the dumper loop and the optional bounce.
 */
using UnityEngine;

public class scr_fruit_mangoLadder : MonoBehaviour 
{
	Animator animator;

	public bool playAuto;
	public float delay;
	public Animator mangoDumper;
	public Animator animBouncyFruit;

	void OnEnable () 
	{
		animator = GetComponent<Animator>();

		if (playAuto)
		{
			// delay is a normalized time, not seconds: 0.5 starts the loop halfway through.
			animator.Play("fruitLoop", 0, delay);
		}
	}

	public void Play ()
	{
		animator.Play("fruitLoop", 0, delay);
	}

	void Update () 
	{
	}

	public void DumpMangos ()
	{
		mangoDumper.Play("blancherLanding_loop");

		if (animBouncyFruit != null)
		{
			animBouncyFruit.Play("ladderBounceFruit");
		}
	}
}
