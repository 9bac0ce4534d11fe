// Stand-in for the Facebook SDK (not its code): written from the game's calls.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }
}
