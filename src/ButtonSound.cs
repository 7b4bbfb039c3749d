/*
 * Plays a press sound and a release sound through MasterAudio in response to pointer events on the
 * same object. Unless dontAddTrigger is set, Awake registers pointer down, up, enter and exit
 * listeners on the EventTrigger. The pressed flag lets exiting and re-entering while held replay
 * the release and press sounds, and only a real pointer up clears it. A release that arrives while
 * the press sound is still playing is deferred until that sound ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
public class ButtonSound : MonoBehaviour {

	public string buttonUpSound = "ButtonUp";
	public string buttonDownSound = "ButtonDown";
	private bool pressed = false;
	public bool dontAddTrigger = false;

	public bool debug;
	private PlaySoundResult downResult;
	private bool upQueued;

	void Awake() {
		if(dontAddTrigger)
			return;
		
		EventTrigger trigger = GetComponent<EventTrigger>();
		EventTrigger.Entry downEntry = new EventTrigger.Entry();
		downEntry.eventID = EventTriggerType.PointerDown;
		downEntry.callback.AddListener((eventData) => { ButtonDown(); });
		trigger.triggers.Add(downEntry);

		EventTrigger.Entry upEntry = new EventTrigger.Entry();
		upEntry.eventID = EventTriggerType.PointerUp;
		upEntry.callback.AddListener((eventData) => { ButtonUp(); });
		trigger.triggers.Add(upEntry);

		EventTrigger.Entry enterEntry = new EventTrigger.Entry();
		enterEntry.eventID = EventTriggerType.PointerEnter;
		enterEntry.callback.AddListener((eventData) => { ButtonEnter(); });
		trigger.triggers.Add(enterEntry);

		EventTrigger.Entry exitEntry = new EventTrigger.Entry();
		exitEntry.eventID = EventTriggerType.PointerExit;
		exitEntry.callback.AddListener((eventData) => { ButtonExit(); });
		trigger.triggers.Add(exitEntry);

	}

	public void ButtonDown() {
		DownSound();
		pressed = true;
	}
	void ButtonUp() {
		if (pressed) {
			UpSound();
			pressed = false;
		}
	}

	public void ButtonExit() {
		if(pressed)
			UpSound();
	}

	public void ButtonEnter() {
		if(pressed)
			DownSound();
	}


	[ContextMenu("ButtonUp")]
	void UpSound() {
		if(debug)
			Debug.Log(name+" button up");

		// While the press sound plays, the release waits; upQueued ensures only one polling chain
		// starts, and the later UpSound call clears it.
		if(downResult.ActingVariation.IsPlaying) {
			// One wait for the down sound is enough.
			if(!upQueued) {
				upQueued = true;
				WaitForDownFinish();
			}
		} else {
			MasterAudio.PlaySound(buttonUpSound);
			upQueued = false;
		}
	}

	void DownFinished() {
	}

	[ContextMenu("ButtonDown")]
	void DownSound() {
		if(debug)
			Debug.Log(name+" button down");
		// The result is kept so UpSound and WaitForDownFinish can check whether this press sound
		// is still playing.
		downResult = MasterAudio.PlaySound(buttonDownSound);
	}

	void WaitForDownFinish() {
		if(downResult.ActingVariation.IsPlaying) {
			// Checks again every fixed timestep through Invoke, then hands off to UpSound once the
			// press sound stops.
			Invoke("WaitForDownFinish",Time.fixedDeltaTime);
		} else {
			UpSound();
		}
	}
}
