/*
 * Writes leaderboard rows into three parallel arrays of UI slots: rank text, time text and a
 * booster icon per row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using Services.Leaderboard.Facebook;

namespace Warroom
{
    public class LevelInfoRankHelper : MonoBehaviour
    {
        [SerializeField]
        private Text[] _ranks = null;

        [SerializeField]
        private Text[] _times = null;

        [SerializeField]
        private Image[] _icons = null;

        ILeaderboard board;

        /// <summary>
        /// Stores the board, then fills rows only when it holds exactly as many scores as there are
        /// rank slots; with 10 slots and 7 scores nothing is written and earlier text stays. Row i
        /// gets the i-th score's rank, formatted value and booster flag.
        /// </summary>
        public void Initialize(ILeaderboard board)
        {
            this.board = board;

            int count = 0;

            if(board.scores.Length != _ranks.Length)
            {
                return;
            }

            foreach(Score score in board.scores)
            {
                _ranks[count].text = score.rank.ToString();
                _times[count].text = score.formattedValue;
                _icons[count++].gameObject.SetActive(score.IsBoosterUsed);
            }
        }

        /// <summary>
        /// Clears every row; _times and _icons must be at least as long as _ranks.
        /// </summary>
        public void ResetRankingAndTimings()
        {
            for(int i = 0; i < _ranks.Length; i++)
            {
                _ranks[i].text = string.Empty;
                _times[i].text = string.Empty;
                _icons[i].gameObject.SetActive(false);
            }
        }
    }
}
