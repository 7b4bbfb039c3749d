using Draterex;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The race reward of the menu scene's Rewards sub-menu (Menu/Rewards/Reward): the gold won
    /// (cashText), the place (PositionText), a trophy per place 1..4 (Trophies/Trophy1..4, off until
    /// won) and the XP bar (expBar/bar). Built after the sub-menus, as the view looks for its
    /// sub-menu when it wakes.
    /// </summary>
    public static class RewardsScreen
    {
        public static void Build(GameObject menuRoot)
        {
            var menu = menuRoot.transform.Find("Rewards").gameObject;
            var view = SceneParts.Add<RaceRewardView>(menu, "Reward");
            view.trophyGraphics = new System.Collections.Generic.List<GameObject>();
            var trophies = SceneParts.Child(view.gameObject, "Trophies");
            for (int i = 1; i <= 4; i++)
            {
                var trophy = SceneParts.Text(trophies, "Trophy" + i, "Trophy " + i).gameObject;
                trophy.SetActive(false);
                view.trophyGraphics.Add(trophy);
            }
            var bar = SceneParts.Add<ProgressBarAnimator>(view.gameObject, "expBar");
            bar.bar = SceneParts.Add<Slider>(bar.gameObject, "bar");
            view.expBar = bar;
            SceneParts.Fill(view);
        }
    }
}
