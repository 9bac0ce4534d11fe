/*
 * Screen showing a connectivity prompt: the prompt is fetched, subscribed and shown on entry, then
 * hidden and unsubscribed on exit. Cancel returns to the previous screen; Enable asks the
 * leaderboard singleton to authenticate and then also returns to the previous screen.
 */
namespace Screens
{
    public class FacebookScreen : BaseUIScreen
    {
        ConnectivityPromptPanel _connectivityPrompt;

        protected override void OnScreenEnter_Internal()
        {
            _connectivityPrompt.Show();
        }

        protected override void OnScreenExit_Internal()
        {
           _connectivityPrompt.Hide();        
        }

        protected override void SetupPanels()
        {
            _connectivityPrompt = GetPanel<ConnectivityPromptPanel>();
        }

        protected override void SetupEvents(bool enabled)
        {
            if(enabled)
            {
                _connectivityPrompt.OnButtonPressed += HandleConnectivityPrompt;
            }
            else
            {
                _connectivityPrompt.OnButtonPressed -= HandleConnectivityPrompt;
            }
        }

        void HandleConnectivityPrompt(int buttonID)
        {
            // The integer from the panel event is cast to the prompt's ButtonType; IDs matching
            // neither Cancel nor Enable are ignored.
            ConnectivityPromptPanel.ButtonType type = (ConnectivityPromptPanel.ButtonType)buttonID;

            switch (type)
            {
                case ConnectivityPromptPanel.ButtonType.Cancel:
                    {
                        TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("Previous");
                    }break;

                case ConnectivityPromptPanel.ButtonType.Enable:
                    {
                        TorbeDor.Singleton<CALeaderboard>.Instance.Authenticate();
                        // The transition is triggered as soon as Authenticate returns.
                        TorbeDor.PersistentSingleton<ScreenManager>.Instance.TriggerTransitionWithName("Previous");
                    }break;
            }
        }
    }
}
