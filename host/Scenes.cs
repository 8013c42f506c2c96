// The Unity player's part: the scenes the game loads by name, built in code from blank placeholders.
using System;
using UnityEngine;

namespace PlayerHost
{
    public static class Scenes
    {
        /// <summary>The car that the touch and leave commands drive in the loaded scene.</summary>
        public static Func<GameObject> PlayerCar;

        public static void Build(string name)
        {
            PlayerCar = null;
            switch (name)
            {
                case "Home": HomeScene.Build(); break;
                case "Upgrade": UpgradeScene.Build(); break;
                case "GamePlay": GamePlayScene.Build(); break;
                default: Console.WriteLine("no scene named " + name); return;
            }
            Console.WriteLine("scene " + name + " loaded");
        }
    }
}
