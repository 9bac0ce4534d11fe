/*
 * Holds the string identifiers that mark content locked beyond the regular levels, such as secret
 * levels, a character and wallpapers, plus prefixes for ids built by joining strings.
 */
using UnityEngine;


namespace Constants
{
    /// <summary>
    /// Container for identificators that locking content above levels
    /// </summary>
    public static class LockedContent
    {
        public static class ScanBrands
        {
            /// <summary>
            /// Comparisons use the string value, not the constant's name.
            /// </summary>
            public const string BrandWallmart = "Walmart";
        }

        public const string SecretLevelIM = "SecretLevelIM";
        public const string SecretLevelCA = "SecretLevelCA";
        public const string CharacterBP = "CharacterBP";
        public const string WallpaperCA = "WallpaperCA";
        public const string WallpaperIM = "WallpaperIM";
        public const string WallpaperBP = "WallpaperBP";
        /// <summary>
        /// Both prefixes end with a dot, so appending an id directly yields a dotted key.
        /// </summary>
        public const string BioPrefix = "BIO.";
        public const string BossPrefix = "BOSS.";
    }
}
