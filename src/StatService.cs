/*
 * Collects game statistics from StatEvent messages. Session stats are kept in in-memory
 * dictionaries, and persistent stats in ES2 under keys made from statsPrefix plus the stat name.
 * Each update loads the current value, merges the new one by the event's rule, and saves when the
 * rule calls for it. A StatCollectionActivation with Active true clears the session maps. With
 * Active false, every session float and int is merged into the persistent store, using the rule
 * recorded when that stat first entered the session.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using uFrame.IOC;
using uFrame.Attributes;
using uFrame.Services;

namespace Draterex
{
	public class StatService : StatServiceBase
	{

		[Inject]
		public ValueLoaderService ValueLoaderService;

		/// <summary>
		/// Gates the diagnostic Debug.Log calls.
		/// </summary>
		private bool debug;

		//session tags
		private Dictionary<string,float> sessionFloats = new Dictionary<string, float>();
		/// <summary>
		/// Session int stats; as with floats, the first entry of each name also records its rule in
		/// sessionEvents, which FinishSession looks up.
		/// </summary>
		private Dictionary<string,int> sessionInts = new Dictionary<string, int>();
		private Dictionary<string,bool> sessionBools = new Dictionary<string, bool>();

		//stat types
		private Dictionary<string,StatEventType> sessionEvents = new Dictionary<string, StatEventType>();

		/// <summary>
		/// Prefix of every ES2 key for persistent stats; a stat named X is stored under this prefix
		/// followed by X.
		/// </summary>
		private string statsPrefix = "Stats.txt?tag=";

		public override void KernelLoaded ()
		{
			base.KernelLoaded ();
			if(debug) Debug.Log("StatService ready");
		}

		/// <summary>
		/// Clears all session values and their recorded rules, so a new session starts from 0.
		/// </summary>
		private void StartSession(){
			sessionFloats.Clear();
			sessionInts.Clear();
			sessionBools.Clear();
			sessionEvents.Clear();
		}

		/// <summary>
		/// Re-applies each session value with session false, so its rule now compares with or adds
		/// to the stored value. Example: a session int of 3 under the adding rule, with a stored
		/// 10, saves 13. The maps aren't cleared here; StartSession does that.
		/// </summary>
		private void FinishSession(){
			
			foreach(var stat in sessionFloats){
				UpdateStatFloat(stat.Key,stat.Value,sessionEvents[stat.Key],false);
			}
			
			foreach(var stat in sessionInts){
				UpdateStatInt(stat.Key,stat.Value,sessionEvents[stat.Key],false);
			}
			
			
		}

		/// <summary>
		/// Loads the current value from the session map or ES2, merges value into it by eventType,
		/// and writes it back to the same store when the merge calls for a save.
		/// </summary>
		private void UpdateStatFloat (string statName, float value, StatEventType eventType, bool session, string extraInfo = "")
		{
			if(debug) Debug.Log("Updating session stat: "+ statName);

			var statValue = LoadStatFloat(statName,session);
			bool save = false;

			var statInfo = ValueLoaderService.GetObject("Analytics:"+statName);
			if(statInfo!=null){
			
				if(statInfo["session"].AsBool && !session || 
				   (!statInfo["session"].AsBool && (!sessionEvents.ContainsKey(statName) || 
				                                     (sessionEvents.ContainsKey(statName) && value < 2)))){
					var info = string.Empty;
					if(extraInfo!=string.Empty) info = ":"+extraInfo;
				}
				
			}

			//stat upgrade types
			switch(eventType){
			// Keeps the larger value: stored 5 with incoming 8 saves 8, while incoming 3 leaves 5
			// and skips the save.
			case StatEventType.ReplaceLower:
				if(statValue < value){
					statValue = value;
					save = true;
				}
				break;
			// Keeps the smaller value, but a stored 0 counts as unset and is replaced. For
			// example, stored 0 then incoming 7 saves 7, incoming 4 saves 4, and incoming 9 is
			// ignored.
			case StatEventType.ReplaceHigher:
				if(statValue > value || statValue == 0){
					statValue = value;
					save = true;
				}
				break;
			// Any other rule, Event included, adds to the stored value and always saves; a missing
			// stat starts from 0.
			default:
				statValue += value;
				save = true;
				break;
			}

			if(save){
				SaveStatFloat(statName,statValue,eventType,session);
			}

		}

		/// <summary>
		/// Returns 0 when the stat is missing from the chosen store, so a new stat starts from 0.
		/// </summary>
		private float LoadStatFloat(string statName, bool session){
			
			if(session){
				if(sessionFloats.ContainsKey(statName)){
					return sessionFloats[statName];
				}
			}else if(ES2.Exists(statsPrefix+statName)){
				return ES2.Load<float>(statsPrefix+statName);
			}
			
			return 0;
			
		}

		/// <summary>
		/// The rule is recorded only on the first session write of a name, so later events with
		/// another rule don't change what FinishSession uses.
		/// </summary>
		private void SaveStatFloat(string statName, float value, StatEventType eventType, bool session){
			
			if(session){
				if(sessionFloats.ContainsKey(statName)){
					sessionFloats[statName] = value;
				}else{
					sessionFloats.Add(statName,value);
					sessionEvents.Add(statName,eventType);
				}
			}else{
				ES2.Save(value,statsPrefix+statName);
			}
			
		}

		/// <summary>
		/// Int counterpart of UpdateStatFloat, using sessionInts and ES2 ints with the same merge
		/// rules and examples.
		/// </summary>
		private void UpdateStatInt (string statName, int value, StatEventType eventType, bool session, string extraInfo = "")
		{

			if(debug) Debug.Log("Updating session stat: "+ statName);
			
			var statValue = LoadStatInt(statName,session);
			bool save = false;

			var statInfo = ValueLoaderService.GetObject("Analytics:"+statName);
			if(statInfo!=null){

				if(statInfo["session"].AsBool && !session || 
				   (!statInfo["session"].AsBool && (!sessionEvents.ContainsKey(statName) || sessionEvents.ContainsKey(statName) && value < 2))){
					var info = string.Empty;
					if(extraInfo!=string.Empty) info = ":"+extraInfo;
				}

			}

			//stat upgrade types
			switch(eventType){
			case StatEventType.ReplaceLower:
				if(statValue < value){
					statValue = value;
					save = true;
				}
				break;
			case StatEventType.ReplaceHigher:
				if(statValue > value || statValue == 0){
					statValue = value;
					save = true;
				}
				break;
			default:
				statValue += value;
				save = true;
				break;
			}

			if(save){
				SaveStatInt(statName,statValue,eventType,session);
			}
			
		}
		
		/// <summary>
		/// Same lookup as LoadStatFloat, but reads an int from ES2.
		/// </summary>
		private int LoadStatInt(string statName, bool session){

			if(session){
				if(sessionInts.ContainsKey(statName)){
					return sessionInts[statName];
				}
			}else if(ES2.Exists(statsPrefix+statName)){
				return ES2.Load<int>(statsPrefix+statName);
			}

			return 0;

		}

		/// <summary>
		/// Mirrors SaveStatFloat for ints; the first session write of a name also records its rule
		/// in sessionEvents.
		/// </summary>
		private void SaveStatInt(string statName, int value, StatEventType eventType, bool session){

			if(session){
				if(sessionInts.ContainsKey(statName)){
					sessionInts[statName] = value;
				}else{
					sessionInts.Add(statName,value);
					sessionEvents.Add(statName,eventType);
				}
			}else{
				ES2.Save(value,statsPrefix+statName);
			}

		}
		
		float GetStatFloat(string statName, bool sessionStat = true)
		{
			
			return 0;
			
		}

		int GetStatInt(string statName, bool sessionStat = true){
			return 0;
		}

		bool GetStatBool(string statName){
			return false;
		}

		/// <summary>
		/// Dispatches on ValueType. Int Event stats count occurrences by adding 1 and keep
		/// ExtraInfo, and other Int stats truncate Value to int. Float stats pass Value through,
		/// while Bool and other types are ignored.
		/// </summary>
		public override void StatEventHandler (StatEvent data)
		{
			base.StatEventHandler (data);
			switch(data.ValueType){
				
			case ValueType.Int:
				if(data.Function == StatEventType.Event){
					UpdateStatInt(data.Name,1,data.Function,data.Session,data.ExtraInfo);
				} else {
					UpdateStatInt(data.Name,(int)data.Value,data.Function,data.Session);
				}
				break;
			case ValueType.Float:
				UpdateStatFloat(data.Name,data.Value,data.Function,data.Session,data.ExtraInfo);
				break;
			case ValueType.Bool:
				break;
			default:
				break;
			}

		}

		/// <summary>
		/// Starts a session when Active is true and finishes it otherwise; finishing without a
		/// prior start merges whatever the maps still hold.
		/// </summary>
		public override void StatCollectionActivationHandler (StatCollectionActivation data)
		{
			base.StatCollectionActivationHandler (data);
			if(data.Active) StartSession();
			else FinishSession();
		}
	}
}
