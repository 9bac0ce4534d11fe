/*
 * Gallery screen that shows its main panel on entry and hides both the main panel and the save
 * prompt on exit.
 */
namespace Screens
{
    public class GalleryScreen : BaseUIScreen 
    {
        GalleryMainPanel _mainPanel;
        GallerySavePromptPanel _savePromptPanel; 

        protected override void OnScreenEnter_Internal()
        {
            _mainPanel.Show();
        }

        protected override void OnScreenExit_Internal()
        {
            _mainPanel.Hide();
            _savePromptPanel.Hide();
        }

        protected override void SetupPanels()
        {
            _mainPanel = GetPanel<GalleryMainPanel>();
            _savePromptPanel = GetPanel<GallerySavePromptPanel>();
        }

        /// <summary>
        /// No panel events are subscribed, so there is nothing to undo on exit either.
        /// </summary>
        protected override void SetupEvents(bool bEnter)
        {
        }
    }
}
