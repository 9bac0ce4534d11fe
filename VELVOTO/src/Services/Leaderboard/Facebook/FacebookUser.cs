using System;
using System.Linq;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;

using Facebook.Unity;

using Parse;

namespace Services.Leaderboard.Facebook
{
	/// <summary>
	/// The local player. Its id is kept in PlayerPrefs under "user_id" so the same id is reused
	/// across sessions.
	/// </summary>
	public class FacebookUser : FacebookUserProfile, ILocalUser
	{
		public FacebookUser()
			: base()
		{

		}

		public FacebookUser(Dictionary<string, string> data)
			: base(data, true)
		{

		}

		#region ILocalUser implementation
		public IUserProfile[] friends {
			get
			{
				return _friends;
			}
		}
	
		public bool authenticated {
			get
			{
				return is_authentiticated;
			}
		}
	
		public bool underage {
			get
			{
				//! Nb: No support
				return false;
			}
		}
	
		public void Authenticate (Action<bool> result)
		{
			_authenticate_callback = result;

			// The id is generated only on first run and reused after that.
			if(PlayerPrefs.HasKey("user_id"))
			{
				id = PlayerPrefs.GetString("user_id");
			}
			else
			{
				id = GetUniqueUserId();
				PlayerPrefs.SetString("user_id", id);
			}

			// The display name is the id itself.
			userName = id;

			// Authentication here is local only. It always reports success and does not wait for
			// registration.
			is_authentiticated = true;

			RegisterUser();

			if(result != null)
				result(true);
		}
		
		public void LoadFriends (Action<bool> result)
		{
			FB.API("/me/friends", HttpMethod.GET, delegate(IGraphResult res) {
				
				bool state = false;
				if(String.IsNullOrEmpty(res.Error))
				{
					Debug.Log("Friends data: " + res.RawResult);

					state = true;
					// Friends are read from the "data" list of the Graph response, each entry
					// built as a friend profile.
					var friendsArr = res.ResultDictionary["data"] as List<object>;
					int count = friendsArr.Count;
					_friends = new FacebookUserProfile[count];

					for (int i = 0; i < count; i++)
					{
						var dict = friendsArr[i] as Dictionary<string, string>;
						_friends[i] = new FacebookUserProfile(dict, true);
					}
				}
				else
					state = false;

				if(result != null)
				result(state);
				
			});
		}
	#endregion

		#region Intermediate event/result handlers
		void AuthCallback(ILoginResult result)
		{
			if(FB.IsLoggedIn)
			{
				FB.API("me", HttpMethod.GET, delegate(IGraphResult res){
					var g = res.ResultDictionary;
					userName = g["name"] as string;

					id = g["id"] as string;

					RegisterUser();
				});

				// This fires before the "me" request returns, so userName and id may still hold
				// earlier values at that point.
				if(_authenticate_callback != null)
					_authenticate_callback(true);
			}
			else
			{
				Debug.Log("Is not logged in. - " + result.ToString());
				if(_authenticate_callback != null)
					_authenticate_callback(false);
			}
		}
	#endregion

		void RegisterUser()
		{
			// Creates a Parse "User" row only when no row has this id. A failed lookup registers
			// nothing, so no second row is made; the next sign-in looks again.
			ParseObject.GetQuery("User")
				.WhereEqualTo("userId", id)
				.FindAsync().ContinueWith(t=>{
				Debug.Log("Get Result for query");
				if(t.IsFaulted)
					return;
				if(!t.Result.Any())
				{
					//! Nb: Sorry for that. All silly guys registered previously. Deal.
					var userRow = new ParseObject("User");
					userRow["userId"] = id;
					userRow["userName"] = userName;
					userRow.SaveAsync();

					Debug.Log("Register user in parse with id: " + id);
				}
				else
				{
					Debug.Log("User already registered");
				}
			});
		}

		private string GetUniqueUserId()
		{
			// A new GUID's 32 hex digits, so two players starting within the same second still get
			// their own ids.
			return System.Guid.NewGuid().ToString("N");
		}

		FacebookUserProfile[] _friends;

		/// <summary>
		/// This is private callback callend in Authenticate method
		/// to maintain result of this whole operation
		/// </summary>
		Action<bool> _authenticate_callback;

		bool is_authentiticated = false;
		
	}
}
