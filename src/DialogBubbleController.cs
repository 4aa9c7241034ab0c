/*
 * Moves a speech bubble over a pony and times its dialog, present and toy actions.
 * ShowDialogBubble(true) plays the opening clip and starts a coroutine that drives EmotController.
 * Each coroutine ends by calling ShowDialogBubble(false), which plays the closing clip. On the
 * main pony, that closing call also runs EndAction, which hands control back to DialogManager or
 * PlayToyManager and clears the stored action type and reaction.
 */
using UnityEngine;
using System.Collections;

public class DialogBubbleController : MonoBehaviour {
	
	public Transform pony; 
	public bool mainPony;
	public EmotController emotController;
	
	public float offsetY = 3f;
	public float talkTime = 1f;
	public float reactionTime = 1f;
	
	public float presentTime = 1f;
	
	public float playTime = 2f;
	
	private string actionType = string.Empty;
	/// <summary>
	/// For dialog, the emots index shown by a non-main pony; for toys, the toy id passed to
	/// ShowToy.
	/// </summary>
	private int reaction = 0;
	
	void Start () {
	
	}

	void Update () {
		if(pony){
			transform.position = new Vector3(pony.transform.position.x, pony.transform.position.y + offsetY, pony.transform.position.z);
		}
	}
	
	public void ShowDialogBubble(bool state, string aType, int newReaction){
		// An empty aType keeps the stored type, so ShowEmot's closing call closes whatever action
		// was opened.
		if(aType != string.Empty){
			actionType = aType;
		}
		if(state){
			if(actionType == "dialog"){
				reaction = newReaction;
				// Integer Random.Range excludes the upper bound, so talkNum is 0 or 1.
				pony.GetComponent<Animator>().SetInteger("talkNum",Random.Range(0,2));
				pony.GetComponent<Animator>().SetTrigger("startTalk");
				animation.Play("animDymek");
				// The emot appears only after the opening clip's full length.
				StartCoroutine(ShowEmot(animation["animDymek"].length));
			}
			else if(actionType == "present"){
				animation.Play("animDymek");
				StartCoroutine(ShowPresent(animation["animDymek"].length));
			}
			else if(actionType == "toy"){
				reaction = newReaction;
				pony.GetComponent<Animator>().SetTrigger("startPlay");
				animation.Play("animDymek");
				StartCoroutine(ShowToy(animation["animDymek"].length));
			}
		}
		else{
			if(actionType == "dialog"){ //End talk
				pony.GetComponent<Animator>().SetTrigger("endTalk");
				animation.Play("animDymek2");
				if(mainPony){
					// The delay uses the length of the opening clip animDymek.
					StartCoroutine(EndAction(animation["animDymek"].length));
				}
			}
			else if(actionType == "present"){ //End present
				animation.Play("animDymek2");
				if(mainPony){
					StartCoroutine(EndAction(animation["animDymek"].length));
				}
			}
			else if(actionType == "toy"){ //End play
				pony.GetComponent<Animator>().SetTrigger("endPlay");
				animation.Play("animDymek2");
				if(mainPony){
					StartCoroutine(EndAction(animation["animDymek"].length));
					// When the main pony's toy action ends outside a PlayToyManager session,
					// DialogManager.ShowMsg is called at once.
					if(!PlayToyManager.instance.playing){
						DialogManager.instance.ShowMsg();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Order: wait for the bubble, talk for talkTime, have the main pony call ShowMsg, show the
	/// reaction for reactionTime, then hide the emot and close.
	/// </summary>
	IEnumerator ShowEmot(float delay){
		yield return new WaitForSeconds(delay);
		emotController.ShowEmot();
		emotController.Talk(true);
		yield return new WaitForSeconds(talkTime);
		if(mainPony){
			DialogManager.instance.ShowMsg();
		}
		ShowReactionEmot();
		yield return new WaitForSeconds(reactionTime);
		emotController.HideEmot();
		ShowDialogBubble(false, string.Empty, 0);
	}
	
	IEnumerator ShowPresent(float delay){
		yield return new WaitForSeconds(delay);
		emotController.ShowPresent();
		yield return new WaitForSeconds(presentTime);
		if(mainPony){
			DialogManager.instance.ShowMsg();
		}
		emotController.HideEmot();
		ShowDialogBubble(false, "present", 0);
	}
	
	IEnumerator ShowToy(float delay){
		yield return new WaitForSeconds(delay);
		emotController.ShowToy(reaction);
		yield return new WaitForSeconds(playTime);
		emotController.HideEmot();
		ShowDialogBubble(false, "toy", 0);
	}
	
	IEnumerator EndAction(float delay){
		yield return new WaitForSeconds(delay);
		if(actionType == "dialog" || actionType == "present"){
			DialogManager.instance.action = false;
		}
		else if(actionType == "toy"){
			if(PlayToyManager.instance.playing){
				PlayToyManager.instance.EndPlayWithToy();
			}
			else{
				DialogManager.instance.action = false;
			}
		}
		actionType = string.Empty;
		reaction = 0;
	}

	/// <summary>
	/// The main pony always shows emots[0]; the other pony shows its stored reaction.
	/// </summary>
	public void ShowReactionEmot(){
		if(mainPony){
			emotController.ShowReaction(0);
		}
		else{
			emotController.ShowReaction(reaction);
		}
	}
}
