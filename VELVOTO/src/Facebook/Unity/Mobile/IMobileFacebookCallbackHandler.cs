/*
 * Extends the general Facebook callback handler with three mobile-only completion callbacks, each
 * receiving a string message.
 */
using Facebook.Unity;

namespace Facebook.Unity.Mobile {
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler {
        void OnAppInviteComplete(string message);

        void OnFetchDeferredAppLinkComplete(string message);

        void OnRefreshCurrentAccessTokenComplete(string message);
    }
}
