/*
 * Concrete stat event type handled by StatService; all its data comes from StatEventBase.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Draterex
{
	public class StatEvent : StatEventBase
	{
	}
}
