// Stand-in for Prime31's Etcetera plugin (not its code): written from the game's calls.
namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string subtitle;
        public string smallIcon;
        public string largeIcon;
        public bool useExactTiming;

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
            this.subtitle = subtitle;
        }
    }
}
