/*
 * Cycles a list of player images: each one stays opaque for four seconds, fades out, and then the
 * next fades in. A three-state machine stepped from Update picks the action for each frame, and
 * the list wraps from the last image back to the first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class OpenPackPlayerSwitch : MonoBehaviour {
	private enum E_ANIM_STATE{
		STAYING_VISIBLE,
		GOING_INVISIBLE,
		GOING_VISIBLE,
	};
	private E_ANIM_STATE state;
	public List<Image> playerImages;
	private Image ref_curImage;
	private Timer stayVisible;
	public float visibilityChange;
	
	
	void Awake(){
		// Needs at least one image; only the first is forced opaque, and the others keep their
		// editor alpha.
		ref_curImage = playerImages [0];
		ref_curImage.color = new Color (ref_curImage.color.r, ref_curImage.color.g, ref_curImage.color.b, 1.0f);
		state = E_ANIM_STATE.STAYING_VISIBLE;
		stayVisible = new Timer (4f);
	}
	
	void Start(){
		
	}
	
	void Update(){
		HandlePlayerChange ();
	}
	
	void HandlePlayerChange(){
		if (state == E_ANIM_STATE.STAYING_VISIBLE) {
			stayVisible.Tick(Time.deltaTime);
			if(stayVisible.IsFinished()){
				state = E_ANIM_STATE.GOING_INVISIBLE;
			}
		}else if(state == E_ANIM_STATE.GOING_INVISIBLE){
			// Alpha drops by visibilityChange per second, so a value of 0.5 takes two seconds to
			// fade fully.
			ref_curImage.color = new Color (ref_curImage.color.r, ref_curImage.color.g, ref_curImage.color.b, ref_curImage.color.a - visibilityChange * Time.deltaTime);
			
			
			if(ref_curImage.color.a <= 0){
				ref_curImage.color = new Color (ref_curImage.color.r, ref_curImage.color.g, ref_curImage.color.b, 0);
				// Alpha is clamped before moving on; IndexOf finds the first match, so a repeated
				// image restarts from its earlier slot.
				ref_curImage = ref_curImage == playerImages[playerImages.Count - 1] ? playerImages[0] : playerImages[playerImages.IndexOf(ref_curImage) + 1];
				state = E_ANIM_STATE.GOING_VISIBLE;
			}
		}else if (state == E_ANIM_STATE.GOING_VISIBLE){
			ref_curImage.color = new Color (ref_curImage.color.r, ref_curImage.color.g, ref_curImage.color.b, ref_curImage.color.a + visibilityChange * Time.deltaTime);
			if(ref_curImage.color.a >= 1){
				ref_curImage.color = new Color (ref_curImage.color.r, ref_curImage.color.g, ref_curImage.color.b, 1);
				state = E_ANIM_STATE.STAYING_VISIBLE;
				stayVisible.Reset();
			}
		}
	}
}
