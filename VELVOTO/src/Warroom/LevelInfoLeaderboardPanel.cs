/*
 * Shows or hides the leaderboard section of the level info view and fills it from an ILeaderboard,
 * sending rows to LevelInfoRankHelper and the local user's rank to a text field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using Services.Leaderboard.Facebook;

namespace Warroom
{
    public class LevelInfoLeaderboardPanel : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup _leaderboard = null;

        [SerializeField]
        private LevelInfoRankHelper _rankHelper = null;

        [SerializeField]
        private Text _currentRank = null;

		public void Show()
        {
            SetVisibility(true);
        }

        public void Hide()
        {
            SetVisibility(false);
        }

        /// <summary>
        /// Switches active state and alpha together so the section is never active but transparent.
        /// </summary>
        public void SetVisibility(bool bVisible)
        {
            _leaderboard.gameObject.SetActive(bVisible);
            _leaderboard.alpha = bVisible ? 1 : 0;
        }

        /// <summary>
        /// Fills the rows first, then the player's own rank from localUserScore.
        /// </summary>
        public void SetLeaderboard(ILeaderboard board)
        {
            _rankHelper.Initialize(board);
            _currentRank.text = board.localUserScore.rank.ToString();
        }

        public void OnTop10Button()
        {
        }

        public void OnYourRankButton()
        {
        }

        /// <summary>
        /// Clears the rows and the player's rank text.
        /// </summary>
        public void ResetRankingAndTimings()
        {
            _rankHelper.ResetRankingAndTimings();
            _currentRank.text = string.Empty;
        }
    }
}
