using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Draterex
{
    /// <summary>
    /// View for one settings item; when the item is a Bool setting, its value is mirrored onto a
    /// Toggle on the same game object.
    /// </summary>
    public class SettingItemView : SettingItemViewBase
    {
        /// <summary>
        /// Attaches to Toggle Component.
        /// </summary>
        private Toggle toggleComponent;

        /// <summary>
        /// Called when this item's bool value is changed
        /// </summary>
        /// <param name="value"></param>
        public override void BoolValueChanged(bool value)
        {
            base.BoolValueChanged(value);

            // Only Bool settings drive the toggle; toggleComponent is filled in ExecuteLoadValue,
            // so a bool change before the first load would hit a null toggle.
            if (SettingItem.SettingType == SettingType.Bool)
                toggleComponent.isOn = value;
        }

        /// <summary>
        /// Called when this item's string value is changed
        /// </summary>
        /// <param name="value"></param>
        public override void StringValueChanged(string value)
        {
            base.StringValueChanged(value);
        }

        /// <summary>
        /// Called when this item's number value is changed
        /// </summary>
        /// <param name="value"></param>
        public override void NumberValueChanged(float value)
        {
            base.NumberValueChanged(value);
        }

        /// <summary>
        /// Called when this item's loaded value is changed
        /// </summary>
        /// <param name="value"></param>
        public override void InitiatedChanged(bool value)
        {
            base.InitiatedChanged(value);
        }

        /// <summary>
        /// Called when this item's state is changed
        /// </summary>
        /// <param name="value"></param>
        public override void SettingStateChanged(SettingItemState value)
        {
            base.SettingStateChanged(value);
        }

        /// <summary>
        /// Called to change this item's string value
        /// </summary>
        /// <param name="arg"></param>
        public override void ExecuteChangeStringValue(System.String arg)
        {
            // Changes are ignored until the item has been initiated, so UI callbacks that fire
            // while the value is still loading are not written back as user edits.
            if (!SettingItem.Initiated)
                return;

            base.ExecuteChangeStringValue(arg);
        }

        /// <summary>
        /// Called to change this item's value
        /// </summary>
        /// <param name="arg"></param>
        public override void ExecuteChangeNumberValue(System.Single arg)
        {
            // Same guard as the string path: no number change is passed on before the item is
            // initiated.
            if (!SettingItem.Initiated)
                return;

            base.ExecuteChangeNumberValue(arg);
        }

        /// <summary>
        /// Called to change this item's value
        /// </summary>
        /// <param name="arg"></param>
        public override void ExecuteChangeBoolValue(System.Boolean arg)
        {
            // Same guard: setting toggle.isOn while loading can raise a change callback, and this
            // stops it from counting as an edit.
            if (!SettingItem.Initiated)
                return;

            base.ExecuteChangeBoolValue(arg);
        }

        /// <summary>
        /// Called to load this item's value
        /// </summary>
        public override void ExecuteLoadValue()
        {
            // The toggle is looked up lazily here because OnEnable calls this before any other use
            // of the component.
            if (toggleComponent == null)
                toggleComponent = GetComponent<Toggle>();

            base.ExecuteLoadValue();

        }

        protected override void OnEnable()
        {
            // The base OnEnable is not called; each enable reloads the value instead.
            ExecuteLoadValue();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // Clearing Initiated on disable makes the next enable go through a fresh load before
            // edits are accepted again.
            SettingItem.Initiated = false; 
        }
    }
}
