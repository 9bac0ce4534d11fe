using UnityEngine;

namespace TorbeDor
{
    /// <summary>
    /// Стандартные набор констант и функций для и обращения к построенной игре
    /// (независимая компонента хелды)
    /// </summary>
    public static class BuilderCommon
    {

		// В параметры script.sct, которые задает  и использует сборщик

		// 1. Параметры сборки (для builder.exe):

		// Путь, куда выкладывается результат сборки, 
        // например -buildpath Builds/Build00322
        public const string BUILDER_DATA_PATH = "Dalvaren.Core/TorbeDor/BuildTools";
        /// <summary>
        /// Given without a file extension.
        /// </summary>
        public const string BUILDER_DATA_FILE_NAME = "ApplicationData";

        /// <summary>
        /// Constants with a leading dash are switches. The undashed constants that follow a switch
        /// are its accepted values.
        /// </summary>
        public const string BUILD_PATH = "-buildpath";
		// Список компилируемых define-ов, параллельно с файлом проекта
		// -define 5_6_WARP,FORCE_ASSERT
		public const string DEFINE_SYMBOL_COMMAND = "-define";

        public const string INFO_LOCATION = "-info";
        public const string BUILD_NUMBER = "-buildnumber";
        public const string VCS_NUMBER = "-vcsnumber";

        /// <summary>
        /// Some values are camelCase and others are lower case, e.g. "windowsPhone" and
        /// "standalonewindows". Each must be passed exactly as spelled here.
        /// </summary>
        public const string BUILD_TARGET = "-buildtarget";
        public const string BUILD_TARGET_IOS = "ios";
        public const string BUILD_TARGET_ANDROID = "android";
        public const string BUILD_TARGET_WINDOWS_PHONE = "windowsPhone";
        public const string BUILD_TARGET_WEB_PLAYER = "webPlayer";
        public const string BUILD_TARGET_WINDOWS = "standalonewindows";
        public const string BUILD_TARGET_LINUX = "linux";
        public const string BUILD_TARGET_MACOS = "macos";
        public const string BUILD_TARGET_OSX_PLAYER = "osxPlayer";
        public const string BUILD_TARGET_WINDOWS_PLAYER = "windowsPlayer";
        public const string SCRIPTING_BACKEND = "-scriptBackend";
        public const string SCRIPTING_BACKEND_MONO = "mono";
        public const string SCRIPTING_BACKEND_IL2CPP = "il2cpp";

        /// <summary>
        /// This switch takes the string "true" or "false" as a value. It is not a bare flag.
        /// </summary>
        public const string DEVELOPMENT_BUILD = "-developmentBuild";
        public const string DEVELOPMENT_BUILD_TRUE = "true";
        public const string DEVELOPMENT_BUILD_FALSE = "false";

        public const string BUNDLE_IDENTIFIER = "-bundleid";
        /// <summary>
        /// Keystore and alias passwords arrive as plain values of these switches on the command
        /// line.
        /// </summary>
        public const string KEYSTORE_NAME = "-keystoreName";
        public const string KEYSTORE_PASS = "-keystorePass";
        public const string KEYALIAS_NAME = "-keyaliasName";
        public const string KEYALIAS_PASS = "-keyaliasPass";
        public const string HOCKEY_ID = "-hockeyid";

        /// <summary>
        /// The value must be one of armv7, arm64 or universal.
        /// </summary>
        public const string IOS_ARCHITECTURE = "-architecture";
        public const string IOS_ARCHITECTURE_ARMV7 = "armv7";
        public const string IOS_ARCHITECTURE_ARM64 = "arm64";
        public const string IOS_ARCHITECTURE_UNIVERSAL = "universal";

    }

    /// <summary>
    /// Запись из локализированного текрового файла.
    /// </summary>
    [System.Serializable]
    public struct ContentEntry
    {
        /// <summary>
        /// Key identifies the entry. Data holds the localized text.
        /// </summary>
        public string Key;
        [AssetString]
        public string Data;
    }
}
