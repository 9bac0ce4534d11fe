/*
 * Lists the platforms the Facebook Unity code can tell apart, with Unknown as 0.
 */
namespace Facebook.Unity {
    public enum FacebookUnityPlatform {
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer,
    }
}
