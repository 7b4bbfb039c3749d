/*
 * A setting view subclass that exposes a Dropdown reference for assignment in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Draterex
{
	public class SettingView : SettingViewBase
	{
		public Dropdown dropdown;
	}
}
