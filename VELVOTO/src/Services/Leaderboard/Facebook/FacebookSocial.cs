/*
 * Implements Unity's ISocialPlatform leaderboard calls over Parse classes and the Facebook SDK;
 * the achievement calls throw NotImplementedException. Each leaderboard id names a Parse class
 * whose rows hold score, booster and userId. LoadScores reads the lowest scores, LoadScore ranks
 * the player's stored timing by counting lower rows, and ReportScore creates or overwrites the
 * player's row. Every Parse task is handed to TaskExt.HandleWithUnity, whose handler then calls
 * the caller's callback.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;

using Facebook.Unity;

using Parse;

namespace Services.Leaderboard.Facebook
{
	public class FacebookSocial : ISocialPlatform
	{
		/// <summary>
		/// Starts with a default FacebookUser whose id is "0" until Authenticate sets one;
		/// ReportScore keys rows by this instance's id.
		/// </summary>
		public FacebookSocial()
		{
			_localUser = new FacebookUser();

			//! This will initialize parse singleton routiner
			ParseRoutiner.CreateRoutiner();
		}

		#region ISocialPlatform implementation
		public void Init (InitDelegate callback)
		{
		}

		/// <summary>
		/// A null user can't sign in, so the callback, if given, gets false; otherwise the user's
		/// own Authenticate reports the result.
		/// </summary>
		public void Authenticate (ILocalUser user, Action<bool> callback)
		{
			if(user != null)
				user.Authenticate(callback);
			else if(callback != null)
				callback(false);
		}

		public IAchievement CreateAchievement ()
		{
			throw new NotImplementedException("Achievements aren't needed.");
		}

		/// <summary>
		/// Returns an Impl.Leaderboard, the type that LoadScores(ILeaderboard, ...) casts the board
		/// to.
		/// </summary>
		public ILeaderboard CreateLeaderboard ()
		{
			return new UnityEngine.SocialPlatforms.Impl.Leaderboard();
		}

		public void LoadAchievementDescriptions (Action<IAchievementDescription[]> callback)
		{
			throw new NotImplementedException("Achievements aren't needed.");
		}

		public void LoadAchievements (Action<IAchievement[]> callback)
		{
			throw new NotImplementedException("Achievements aren't needed.");
		}

		public void LoadFriends (ILocalUser user, Action<bool> callback)
		{
			user.LoadFriends(callback);
		}

		public bool GetLoading (ILeaderboard board)
		{
			return true;
		}

		/// <summary>
		/// An empty id throws at once, and a null callback returns before any query. Ascending
		/// order puts the smallest score first, which matches LoadScore's rank of counting smaller
		/// values. Limit keeps the row count within _scoreLimit, so the array index stays in range.
		/// </summary>
		public void LoadScores (string leaderboardID, Action<IScore[]> callback)
		{
			if(string.IsNullOrEmpty(leaderboardID))
				throw new Exception("Leaderboard can't be empty or null");

			if(callback == null)
				return;

			var query = ParseObject.GetQuery(leaderboardID).OrderBy("score").Limit(_scoreLimit);
			var loadTask = query.FindAsync();

			TaskExt.HandleWithUnity(loadTask, t=>{
				// A faulted query, as when offline, hands the callback null.
				if(!t.IsFaulted)
				{
					int j = 0;
					int count = t.Result.Count();
					// The result always has _scoreLimit entries. In scores[j++] = new Score(row,
					// j), j is incremented before the argument is read, so the first row gets 1.
					var scores = new Score[_scoreLimit];

					foreach(var row in t.Result)
						scores[j++] = new Score(row, j);

					//! Parted fill
					if(count < _scoreLimit)
					{
						int usrCount = count;
						// Slots after the last row get Score.Empty with the following ranks: with
						// 3 rows, slots 3 and 4 get ranks 4 and 5 from ++count.
						for(int i = count; i < _scoreLimit; i++)
						{
							var usr_score = Score.Empty;
							usr_score.SetRank(++count);
							scores[i] = usr_score;
						}
					}

					callback(scores);
				}
				else
					callback(null);
			});
		}

		/// <summary>
		/// board must be an Impl.Leaderboard, because the cast result is used without a check.
		/// </summary>
		public void LoadScores (ILeaderboard board, Action<bool> callback)
		{
			if(board != null)
			{
				// The board's own scores load first, then the local user's score. The callback
				// fires only after both have finished, with false when either failed.
				LoadScores(board.id, scores=>{
					if(scores == null)
					{
						if(callback != null)
							callback(false);
						return;
					}

					var lboard = board as UnityEngine.SocialPlatforms.Impl.Leaderboard;
					lboard.SetScores(scores);

					LoadScore(lboard.id, Social.localUser.id, score=>{
						lboard.SetLocalUserScore(score);

						if(callback != null)
							callback(score != null);
					});
				});
			}
			else if(callback != null)
				callback(false);
		}

		/// <summary>
		/// The value is PlayerProgress.GetLevelTiming for this board times 1000, truncated to long,
		/// so 12.3456 becomes 12345. The rank is one more than the number of rows with a smaller
		/// score, so 4 smaller rows give rank 5. A faulted count hands the callback null.
		/// </summary>
		void LoadScore (string board_id, string userId, Action<IScore> callback)
		{
			var score = new Score();
			score.value = (long)(PlayerProgress.GetLevelTiming(board_id) * 1000);

			//! Load iindex
			var query = ParseObject.GetQuery(board_id)
			                    .WhereLessThan("score", score.value);
			
			var countTask = query.CountAsync();
			TaskExt.HandleWithUnity(countTask, t=>{
				if(!t.IsFaulted)
				{
					score.SetRank(t.Result + 1);
				}
				else
					score = null;

				if(callback != null)
					callback(score);
			});
		}

		/// <summary>
		/// The array has the length and order of userIDs, and each slot comes from
		/// FacebookUserProfile.LoadFromId. It is built whether or not the query faulted.
		/// </summary>
		public void LoadUsers (string[] userIDs, Action<IUserProfile[]> callback)
		{
			if(callback == null)
				return;

			var query = ParseObject.GetQuery("User").WhereContainedIn("userId", userIDs);
			var load = query.FindAsync();

			TaskExt.HandleWithUnity(load, t=>{

				int amount = userIDs.Length;
				var users = new FacebookUserProfile[amount];
				for(int i = 0; i < amount; i++)
					users[i] = FacebookUserProfile.LoadFromId(userIDs[i]);

				callback(users);
			});
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			throw new NotImplementedException("Achievements are not needed yet.");
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log("Bad thing");
			ReportScore(score, false, board, callback);
		}

		/// <summary>
		/// booster is stored as 1 or 0. The row is found by _localUser.id, which is "0" until
		/// Authenticate sets it.
		/// </summary>
		public void ReportScore (long score, bool booster, string board, Action<bool> callback)
		{
			int _booster = booster ? 1 : 0;

			var query = ParseObject.GetQuery(board)
				.WhereEqualTo("userId", _localUser.id);

			var load_task = query.FindAsync();
			TaskExt.HandleWithUnity(load_task, t=>{
				// A failed lookup saves nothing, so a user who has a row never gets a second one.
				if(t.IsFaulted)
				{
					if(callback != null)
						callback(false);
					return;
				}
				ParseObject user_score = t.Result.FirstOrDefault();
				// Without a row for this user a new one is made; otherwise it is overwritten.
				if(user_score == null)
				{
					user_score = new ParseObject(board);
					user_score.Add("score", score);
					user_score.Add("booster", _booster);
					user_score.Add("userId", _localUser.id);
				}
				else
				{
					user_score["score"] = score;
					user_score["booster"] = _booster;
				}

				var save_task = user_score.SaveAsync();
				TaskExt.HandleWithUnity(save_task, save_t=>{
					
					if(save_t.IsFaulted && save_t.Exception != null)
						Debug.LogException(save_t.Exception);

					if(callback != null)
						callback(!save_t.IsFaulted);
				});
			});			
		}

		public void ShowAchievementsUI ()
		{
			throw new NotImplementedException("Achievements are not needed yet.");
		}

		public void ShowLeaderboardUI ()
		{
			throw new NotImplementedException();
		}

		public ILocalUser localUser {
			get
			{
				return _localUser;
			}
		}

		#endregion

		#region Intermediate Event Handlers
		/// <summary>
		/// Replaces _localUser with a user built from the Graph "me" response, so an id set on the
		/// old instance is lost.
		/// </summary>
		void OnInitComplete()
		{
			FB.API("me", HttpMethod.GET, delegate(IGraphResult res){
				var json = res.ResultDictionary;

				_localUser = new FacebookUser(json as Dictionary<string, string>);
			});
		}

		void OnHideUnity(bool isGameShown) {
		}

		#endregion
	
		FacebookUser _localUser;

		ParseObject user_score;

		/// <summary>
		/// Sets both the query limit and the fixed length of the array that LoadScores returns.
		/// </summary>
		private int _scoreLimit = 5;
	}
}
