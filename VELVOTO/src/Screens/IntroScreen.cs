/*
 * Intro screen that shows its main panel and hides the legal line helper while active, then
 * reverses both on exit.
 */
namespace Screens
{
    public class IntroScreen : BaseUIScreen
    {
        IntroMainPanel _panelMain;
        LegalLineHelper _legalLineHelper;

        protected override void SetupPanels()
        {
            _panelMain = GetPanel<IntroMainPanel>();
            // The legal line helper is looked up in the scene content rather than in the panel
            // group, so the base class's group visibility does not affect it.
            _legalLineHelper = Constants.Scene.GetHelperInContent<LegalLineHelper>();
        }

        protected override void SetupEvents(bool val)
        {}

        protected override void OnScreenEnter_Internal()
        {
            _panelMain.Show();
            _legalLineHelper.Hide();
        }

        protected override void OnScreenExit_Internal()
        {
            _panelMain.Hide();
            _legalLineHelper.Show();
        }
    }
}
