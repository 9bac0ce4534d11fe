using System;

using UnityEngine;
using UnityEngine.SocialPlatforms;

using TorbeDor;

using Services.Leaderboard.Facebook;

/// <summary>
/// Entry point of the leaderboards: installs the Parse-backed FacebookSocial as the active social
/// platform and authenticates the local user before a board is loaded or a score reported.
/// </summary>
public class CALeaderboard : Singleton<CALeaderboard>
{
	void Awake()
	{
		RegisterSingleton(this);

		_social = new FacebookSocial();
		Social.Active = _social;
	}

	public void Authenticate()
	{
		Authenticate(null);
	}

	void Authenticate(Action<bool> callback)
	{
		_social.Authenticate(_social.localUser, callback);
	}

	public ILeaderboard CreateLeaderboard(string id)
	{
		ILeaderboard board = _social.CreateLeaderboard();
		board.id = id;
		return board;
	}

	public void LoadLeaderboarAfterAuth(ILeaderboard board, Action<bool> callback)
	{
		Authenticate(success=>{
			if(success)
				board.LoadScores(callback);
			else if(callback != null)
				callback(false);
		});
	}

	/// <summary>
	/// The time is in seconds; the board keeps it in thousandths, truncated as FacebookSocial does
	/// for the local user's score.
	/// </summary>
	public void ReportScore(float time, bool boosterUsed, string board, Action<bool> callback)
	{
		long score = (long)(time * 1000);

		if(_social.localUser.authenticated)
		{
			_social.ReportScore(score, boosterUsed, board, callback);
			return;
		}

		Authenticate(success=>{
			if(success)
				_social.ReportScore(score, boosterUsed, board, callback);
			else if(callback != null)
				callback(false);
		});
	}

	FacebookSocial _social;
}
