using Draterex;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The garage of the menu scene (Menu/Garage): one UpgradeCard per stat of the player's car,
    /// each with its stat name, level and next cost texts and a buy button wired to the card's Buy.
    /// </summary>
    public static class GarageScreen
    {
        public static readonly string[] CarStats = { "Aero", "Chassis", "Engine", "Tires" };

        public static void Build(GameObject menuRoot)
        {
            var garage = SceneParts.FindOrChild(menuRoot, "Garage");

            foreach (var stat in CarStats)
            {
                var card = SceneParts.Child(garage, stat).AddComponent<UpgradeCard>();
                card.owner = "PlayerCar";
                card.stat = stat;
                SceneParts.Fill(card);
                SceneParts.Button(card.gameObject, "BuyButton").onClick.AddListener(card.Buy);
            }
        }
    }
}
