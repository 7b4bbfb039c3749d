/*
 * Shows a race leaderboard with one child label per racer and moves the labels as racers change
 * place. The labels' starting anchored positions are recorded in Awake as slots, so slot k is
 * where the k-th child began. When the race starts, each racer's position property is subscribed,
 * and every change tweens that racer's label to the matching slot. Stop, reset and destroy dispose
 * those subscriptions. On each label, child 0 shows the place number and child 1 the name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UniRx;
using uFrame.MVVM;
using System;

namespace Draterex {

public class UpdateRacers : RacerListView {

	List<GameObject> racers = new List<GameObject>();
	public List<Vector2> Positions;

	public float animationTime = 0.3f;
	public List<float> animationDelays;

	public LeanTweenType tweenType;

	List<IDisposable> disposables = new List<IDisposable>();

	List<RacerViewModel> racerModels = new List<RacerViewModel>();

	/// <summary>
	/// The children are collected if the list is empty; each one's current anchored position is
	/// then appended to Positions as a slot.
	/// </summary>
	public void Awake(){
		if(racers.Count < 1 || racers[0] == null){
			AddRacerLabels();
		}
		
		foreach(var racer in racers){
			Positions.Add(new Vector2(racer.GetComponent<RectTransform>().anchoredPosition.x, racer.GetComponent<RectTransform>().anchoredPosition.y));
		}
	}
	
	protected override IEnumerator Start ()
	{
		return base.Start();
		
	}

	protected override void OnEnable ()
	{
		base.OnEnable();

		CheckRacerAmount();
	}

	/// <summary>
	/// Polls every 0.1 seconds through Invoke until RacerList is bound. It then shows as many
	/// labels as there are racers and hides the rest.
	/// </summary>
	void CheckRacerAmount(){

		if(this.RacerList == null){
			this.Invoke("CheckRacerAmount", 0.1f);
			return;
		}

		var count = this.RacerList.RacerList.Count;

		for (int i = 0; i < racers.Count; i++)
		{
			if(i < count){
				racers[i].gameObject.SetActive(true);
			}else{
				racers[i].gameObject.SetActive(false);
			}
		}
	}

	void AddRacerLabels(){
		racers.Clear();
		foreach (Transform racer in transform)
		{
			racers.Add(racer.gameObject);
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
		DisposeRacers();
	}

	/// <summary>
	/// Running tweens are cancelled first so that labels can be snapped to their starting slots
	/// without a tween dragging them away.
	/// </summary>
	public override void RacerListStartExecuted(RacerListStartCommand command)
	{
		base.RacerListStartExecuted(command);

		foreach (var racer in racers)
		{
			LeanTween.cancel(racer);
		}

		// The subscription setup runs one frame later. Each label i starts in slot i, and a
		// reported position p moves the racer's label to slot p - 1, but only while that racer is
		// active.
		Observable.TimerFrame(1).Subscribe(_ => {

		
		racerModels.Clear();

		for (int i = 0; i < this.RacerList.RacerList.Count; i++)
		{
			var racer = this.RacerList.RacerList[i];
			racerModels.Add(racer);
			disposableCount++;
			disposables.Add(racer.PositionProperty.ChangedObservable.Where(__ => racer.IsActive).Subscribe((racerPos) => {
				TweenRacerToPosition(racerModels.IndexOf(racer), racerPos -1);
			}).DisposeWith(racer));
			racers[i].gameObject.SetActive(true);
			racers[i].transform.GetChild(1).GetComponent<Text>().text = this.RacerList.RacerList[i].Name;
			SetRacerToPosition(i,i);
		}
		});

		// Runs immediately, before the deferred block above.
		CheckRacerAmount();
	}

	public override void RacerListStopExecuted(RacerListStopCommand command)
	{
		base.RacerListStopExecuted(command);
		DisposeRacers();
	}

	public override void RacerListResetExecuted(RacerListResetCommand command)
	{
		base.RacerListResetExecuted(command);
		DisposeRacers();
	}

	int disposableCount;

	/// <summary>
	/// Disposes from the front as many times as there were entries at the start, so the list ends
	/// empty.
	/// </summary>
	void DisposeRacers(){
		for (int i = 0, count = disposables.Count; i < count; i++)
		{
			disposables[0].Dispose();
			disposables.RemoveAt(0);
			this.disposableCount--;
		}
	}

	[ContextMenu("Test")]
	public void TestUpdate(){

		TweenRacerToPosition(0, 3);
		TweenRacerToPosition(3, 0);
	}

	void SetRacerToPosition(int racer, int position){
		racers[racer].GetComponent<RectTransform>().anchoredPosition = Positions[position];
	}
	
	/// <summary>
	/// Cancels any tween still running for this label, then clamps the slot between the number of
	/// inactive racers and the last label. For example, with 6 labels and 2 inactive racers, a
	/// target of slot 0 becomes slot 2 and is shown as "3". Moving the label to last sibling draws
	/// it above the others while it moves.
	/// </summary>
	void TweenRacerToPosition(int racer, int position){

		if(racers.Count < 1 || racers[0] == null){
			AddRacerLabels();
		}

		if(tweenDict.ContainsKey(racer)){
			LeanTween.cancel(racers[racer].gameObject);
			tweenDict.Remove(racer);
			
		}

		var inactiveCount = racerModels.Where(racerModel => !racerModel.IsActive).ToList().Count;

		position = Mathf.Clamp(position, inactiveCount, racers.Count - 1);

		
    	racers[racer].transform.SetAsLastSibling();
		racers[racer].transform.GetChild(0).GetComponent<Text>().text = (position + 1).ToString();

		_tweenCount ++;
		tweenDict.Add(racer, _tweenCount);

		LeanTween.move(racers[racer].GetComponent<RectTransform>(), Positions[position], animationTime).setEase(tweenType).setOnUpdateVector2(RacerTweenUpdate).setId( (uint) _tweenCount);
	}

	private int _tweenCount;

	void RacerTweenUpdate(Vector2 position)
	{
		 
	}

	/// <summary>
	/// Maps a label index to the id of the tween last started for it, so a newer move can cancel
	/// the older one.
	/// </summary>
	private Dictionary<int,int> tweenDict = new Dictionary<int,int>();
}

}
