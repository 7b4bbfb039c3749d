/*
 * Plain data carrier for a stat update handled by StatService.StatEventHandler. It holds a stat
 * name, a float value, how that value is typed, how it combines with the stored value, whether it
 * is session-scoped, and optional extra text.
 */
using System;
using UnityEngine;
using uFrame.And.uScreens;
using uFrame.And.uScreens.Bindings;
using uFrame.And.uScreens.MVVM;
using uFrame.And.uScreens.MVVM.Attributes;
using uFrame.And.uScreens.MVVM.Services;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Attributes;
using uFrame.Build;
using uFrame.IOC;
using uFrame.MVVM.Services;
using uFrame.MVVM.Signals;
using uFrame.MVVM.Bindings;
using UniRx;


namespace Draterex
{
	public class StatEventBase {
		private string _Name;
		
		/// <summary>
		/// Always a float; StatService truncates it for Int stats, so 2.9 is stored as 2.
		/// </summary>
		private float _Value;
		
		/// <summary>
		/// Selects the Int, Float or Bool path in StatService; Bool events change nothing there.
		/// </summary>
		private ValueType _ValueType;
		
		/// <summary>
		/// Selects the merge rule: ReplaceLower keeps the larger value, ReplaceHigher keeps the
		/// smaller one, and any other value adds. For Int stats, Event adds 1 instead of Value.
		/// </summary>
		private StatEventType _Function;
		
		/// <summary>
		/// True keeps the stat in StatService's in-memory session maps; false reads and writes the
		/// ES2 store directly.
		/// </summary>
		private bool _Session;
		
		/// <summary>
		/// Forwarded only for Float stats and for Int stats of type Event.
		/// </summary>
		private string _ExtraInfo;
		
		public string Name {
			get {
				return _Name;
			}
			set {
				_Name = value;
			}
		}
		
		public float Value {
			get {
				return _Value;
			}
			set {
				_Value = value;
			}
		}
		
		public ValueType ValueType {
			get {
				return _ValueType;
			}
			set {
				_ValueType = value;
			}
		}
		
		public StatEventType Function {
			get {
				return _Function;
			}
			set {
				_Function = value;
			}
		}
		
		public bool Session {
			get {
				return _Session;
			}
			set {
				_Session = value;
			}
		}
		
		public string ExtraInfo {
			get {
				return _ExtraInfo;
			}
			set {
				_ExtraInfo = value;
			}
		}
	}
}
