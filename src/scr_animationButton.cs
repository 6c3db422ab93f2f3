/*
 * Turns a scr_button into a trigger for an Animator clip while the rest of the menu is frozen. A
 * press plays animationToPlay and runs every IButtonEffect on this object. It also has
 * scr_buttonHandler hide the other buttons and show the cancel button and the optional name
 * sprite. FinishedAnimation and CancelAnimation restore the hidden objects and the other buttons,
 * and isPlaying keeps either path from acting twice. scr_buttonHandler.StopAllActiveAnimations
 * calls CancelAnimation on each animation button, and idle ones simply return.
 */
using UnityEngine;

//Button that plays an animation when pressed
//Will show animation cancel button, and hide other buttons
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(scr_button))]
class scr_animationButton : MonoBehaviour
{
	public AnimationClip animationToPlay;
	public AnimationClip animationIdle;
    public Sprite uiName;
	public Animator animator;
	public GameObject[] hideWhileActive;
	public GameObject[] showWhileActive;
	
	/// <summary>
	/// Names of states played on the effects' animators when the animation ends or is cancelled. An
	/// scr_fxPlayAnimations effect needs at least one entry per animator it holds.
	/// </summary>
	public string[] hackAnimation;
	
	IButtonEffect[] buttonEffects;

	scr_button button;
	scr_message message;
	bool isPlaying = false;

	void Start()
	{
		button = GetComponent<scr_button>();
		button.ButtonPressedEvent += ButtonPressed;

		// Collected once, so effects added to the object later are not run.
		buttonEffects = GetComponents<IButtonEffect>();
	}

	void ButtonPressed(scr_button source, float timeHeld)
	{
		if (isPlaying)
			return;

        scr_buttonHandler.Instance.DisableAllButtons();
        scr_buttonHandler.Instance.ShowCancelAnimationButton();
        if (uiName != null)
            scr_buttonHandler.Instance.ShowUIName(uiName);
		
		animator.Play(animationToPlay.name);
		isPlaying = true;
		
		for (int i = 0; i < buttonEffects.Length; i++) 
		{
			if (buttonEffects[i] != null) {
				buttonEffects[i].Execute();
			}
		}

		HideShowHideGameObject(false);
		HideShowShowGameObject(true);
	}
	
	void HideShowHideGameObject(bool to)
	{
		for (int i = 0; i < hideWhileActive.Length; i++) {
			hideWhileActive[i].SetActive(to);
		}
	}
	
	void HideShowShowGameObject(bool to)
	{
		for (int i = 0; i < showWhileActive.Length; i++) {
			showWhileActive[i].SetActive(to);
		}
	}
	
	void FinishedAnimation()
	{
		// Ignored when nothing is playing, for example after CancelAnimation has already restored
		// the menu.
		if (!isPlaying)
			return;

        scr_buttonHandler.Instance.RemoveCancelAnimation();
        scr_buttonHandler.Instance.EnableAllButtons();
        scr_buttonHandler.Instance.HideUIName();
		isPlaying = false;
		
		HideShowHideGameObject(true);
		HideShowShowGameObject(false);
		
		if (hackAnimation.Length > 0)
		{
			for (int i = 0; i < buttonEffects.Length; i++)
			{
				if (buttonEffects[i] == null)
				{
					// A null entry ends the whole method, so later effects are left untouched.
					return;
				}

				// scr_fxPlayAnimation plays the first name on all of its animators.
				// scr_fxPlayAnimations pairs animator j with name j.
				var effect = buttonEffects[i] as scr_fxPlayAnimation;
				
				if (effect != null)
				{
					for (int j = 0; j < effect.animations.Length; j++) 
					{
						effect.animations[j].Play(hackAnimation[0]);
					}
				}
				else
				{
					var animationsEffect = buttonEffects[i] as scr_fxPlayAnimations;

					if (animationsEffect != null)
					{
						for (int j = 0; j < animationsEffect.animations.Length; j++) 
						{
							animationsEffect.animations[j].Play(hackAnimation[j]);
						}
					}
				}
			}	
		}
	}

	public bool IsPlaying()
	{
		return isPlaying;
	}

	public void CancelAnimation()
	{
		if (!isPlaying)
			return;
		
		isPlaying = false;
		Destroy(message);
		
		// When cancelled from the cancel button, scr_buttonHandler has already removed that button
		// before calling here.
		animator.Play(animationIdle.name);
		
		if (hackAnimation.Length > 0)
		{
			for (int i = 0; i < buttonEffects.Length; i++)
			{
				if (buttonEffects[i] == null)
				{
					return;
				}

				var effect = buttonEffects[i] as scr_fxPlayAnimation;
				
				if (effect != null)
				{
					for (int j = 0; j < effect.animations.Length; j++) 
					{
						effect.animations[j].Play(hackAnimation[0]);
					}
				}
				else
				{
					var animationsEffect = buttonEffects[i] as scr_fxPlayAnimations;
					
					if (animationsEffect != null)
					{
						for (int j = 0; j < animationsEffect.animations.Length; j++) 
						{
							animationsEffect.animations[j].Play(hackAnimation[j]);
						}
					}
				}
			}	
		}
		
		HideShowHideGameObject(true);
		HideShowShowGameObject(false);
        scr_buttonHandler.Instance.EnableAllButtons();
        scr_buttonHandler.Instance.HideUIName();
	}
}
