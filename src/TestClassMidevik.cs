/*
 * Holds sound file paths as compile-time string constants, grouped in nested static classes whose
 * nesting follows the folders below Assets/Sounds, so a path reads as
 * TestClassMidevik.Sounds.Guns.Shotgun. The classes hold no state and no methods; nothing is
 * loaded or checked here, so a renamed or moved file leaves its constant pointing at a path that
 * no longer exists. Because const values are copied into compiled callers, code in other
 * assemblies sees an edited path only after it is rebuilt.
 */
using UnityEngine;

public static class TestClassMidevik
{
    /// <summary>
    /// Each nested class name equals its folder name, except _Animal, which stands for the 1Animal
    /// folder; Player sits inside Music and so maps to Music/Player.
    /// </summary>
    public static class Sounds
    {
        /// <summary>
        /// Entries keep their file extensions, which vary here between .wav and .mp3, so a string
        /// must be edited if an asset is re-encoded to another format.
        /// </summary>
        public static class Drops
        {
            public const string Box_Drop = "Assets/Sounds/Drops/Box_Drop.wav";
            public const string Box_Land = "Assets/Sounds/Drops/Box_Land.mp3";
            public const string Box_Open = "Assets/Sounds/Drops/Box_Open.mp3";
            public const string BubbleShieldClose = "Assets/Sounds/Drops/BubbleShieldClose.mp3";
            public const string BubbleShieldOpen = "Assets/Sounds/Drops/BubbleShieldOpen.mp3";
            public const string CoinPickup = "Assets/Sounds/Drops/CoinPickup.mp3";
            public const string Upgrade = "Assets/Sounds/Drops/Upgrade.mp3";
        }

        public static class Enemy
        {
            public const string EarthQuake = "Assets/Sounds/Enemy/EarthQuake.mp3";
            public const string EnemyDeath1 = "Assets/Sounds/Enemy/EnemyDeath1.mp3";
            public const string EnemyDeath2 = "Assets/Sounds/Enemy/EnemyDeath2.mp3";
            public const string EnemyDeath3 = "Assets/Sounds/Enemy/EnemyDeath3.mp3";
            public const string EnemyExplosion = "Assets/Sounds/Enemy/EnemyExplosion.mp3";
            /// <summary>
            /// The only .ogg path in Enemy; ShipIdle below is the only .wav.
            /// </summary>
            public const string EnemyHit = "Assets/Sounds/Enemy/EnemyHit.ogg";
            public const string EnemyLand = "Assets/Sounds/Enemy/EnemyLand.mp3";
            public const string ShipDoors = "Assets/Sounds/Enemy/ShipDoors.mp3";
            public const string ShipHitNormal = "Assets/Sounds/Enemy/ShipHitNormal.mp3";
            public const string ShipIdle = "Assets/Sounds/Enemy/ShipIdle.wav";
        }

        public static class Environment
        {
            public const string Ambient = "Assets/Sounds/Environment/Ambient.ogg";
            public const string GroundHit = "Assets/Sounds/Environment/GroundHit.mp3";
        }

        public static class Explosions
        {
            public const string Blast = "Assets/Sounds/Explosions/Blast.mp3";
        }

        /// <summary>
        /// Constant names copy file names as written, underscores and lowercase included, as in
        /// Egg_crack and Fast_Bullet_Uzi.
        /// </summary>
        public static class Guns
        {
            public const string Bubble = "Assets/Sounds/Guns/Bubble.wav";
            public const string Crossbow = "Assets/Sounds/Guns/Crossbow.wav";
            public const string Egg_crack = "Assets/Sounds/Guns/Egg_crack.ogg";
            public const string EnergyGun = "Assets/Sounds/Guns/EnergyGun.wav";
            public const string Fart = "Assets/Sounds/Guns/Fart.mp3";
            public const string Fast_Bullet = "Assets/Sounds/Guns/Fast_Bullet.mp3";
            public const string Fast_Bullet_Uzi = "Assets/Sounds/Guns/Fast_Bullet_Uzi.mp3";
            public const string Gun_Click = "Assets/Sounds/Guns/Gun_Click.ogg";
            public const string Reload = "Assets/Sounds/Guns/Reload.mp3";
            public const string Rocket = "Assets/Sounds/Guns/Rocket.mp3";
            public const string Shotgun = "Assets/Sounds/Guns/Shotgun.wav";
        }

        public static class Menu
        {
            public const string Highlight = "Assets/Sounds/Menu/Highlight.mp3";
            public const string Strings = "Assets/Sounds/Menu/Strings.ogg";
            public const string Swoop = "Assets/Sounds/Menu/Swoop.mp3";
        }

        public static class Music
        {
            public const string FarmerField1 = "Assets/Sounds/Music/FarmerField1.ogg";

            /// <summary>
            /// Nested in Music, so these paths run through Assets/Sounds/Music/Player even though
            /// the constants name footsteps and hits rather than music.
            /// </summary>
            public static class Player
            {
                public const string Footstep = "Assets/Sounds/Music/Player/Footstep.ogg";
                public const string Footstep2 = "Assets/Sounds/Music/Player/Footstep2.ogg";
                public const string HitPlayer = "Assets/Sounds/Music/Player/HitPlayer.mp3";
            }
        }

        /// <summary>
        /// Maps to the 1Animal folder; an underscore stands for the leading digit, which cannot start
        /// an identifier.
        /// </summary>
        public static class _Animal
        {
            /// <summary>
            /// Fart_Gas here and Fart in Guns are distinct constants pointing at different folders
            /// and formats (.ogg here, .mp3 there).
            /// </summary>
            public const string Fart_Gas = "Assets/Sounds/1Animal/Fart_Gas.ogg";
            public const string HitChick = "Assets/Sounds/1Animal/HitChick.mp3";
            public const string HitChicken = "Assets/Sounds/1Animal/HitChicken.mp3";
            public const string HitCow = "Assets/Sounds/1Animal/HitCow.mp3";
            public const string HitDog = "Assets/Sounds/1Animal/HitDog.mp3";
            public const string HitLlama = "Assets/Sounds/1Animal/HitLlama.mp3";
            public const string HitPeacock = "Assets/Sounds/1Animal/HitPeacock.mp3";
            public const string HitPig = "Assets/Sounds/1Animal/HitPig.mp3";
            public const string HitSheep = "Assets/Sounds/1Animal/HitSheep.mp3";
        }
    }
}
