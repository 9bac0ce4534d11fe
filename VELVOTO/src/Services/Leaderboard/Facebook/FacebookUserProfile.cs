/*
 * Holds a profile for Unity's social API, built from a Graph dictionary, from given values, or as
 * a placeholder. The dictionary path starts an asynchronous avatar request that sets image only on
 * success. state is always Offline.
 */
using System;
using System.Linq;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;

using Facebook.Unity;

namespace Services.Leaderboard.Facebook
{
	public class FacebookUserProfile : IUserProfile
	{
		/// <summary>
		/// data must hold "name" and "id", because the dictionary indexer throws on a missing key.
		/// </summary>
		public FacebookUserProfile(Dictionary<string, string> data, bool is_friend)
		{
			state = UserState.Offline;

			userName = data["name"];
			
			id = data["id"];

			m_isFriend = is_friend;

			//! Load avatar
			FB.API(String.Format("{0}/picture", id), HttpMethod.GET, delegate(IGraphResult res) {
				
				if(String.IsNullOrEmpty(res.Error))
				{
					image = res.Texture;
				}
				else
				{
					
				}
			});
		}

		public FacebookUserProfile() : this("Uninitialized", new Texture2D(32,32), "0")
		{

		}

		public FacebookUserProfile(string userName, Texture2D image, string id)
		{
			this.userName = userName;
			this.image = image;
			
			m_isFriend = false;
			this.id = id;
			
			state = UserState.Offline;
		}

		/// <summary>
		/// An empty id returns null. profile is assigned only inside the Graph callback, and the
		/// method returns whatever it holds when FB.API returns. Marking a friend needs
		/// Social.localUser.friends to be loaded.
		/// </summary>
		public static FacebookUserProfile LoadFromId(string id)
		{
			if(string.IsNullOrEmpty(id))
				return null;

			FacebookUserProfile profile = null;

			FB.API(String.Format("{0}", id), HttpMethod.GET, delegate(IGraphResult res) {
				
				if(String.IsNullOrEmpty(res.Error))
				{
					bool is_friend = Social.localUser.friends.Any(user=>user.id == id);

					var dict = res.ResultDictionary as Dictionary<string, string>;
					profile = new FacebookUserProfile(dict, is_friend);
					Debug.Log("Create 1");
				}
				else
				{
					
				}
			});

			Debug.Log("Create 2");
			return profile;
		}

		/// <summary>
		/// Each read builds a new placeholder, so callers never share one.
		/// </summary>
		public static FacebookUserProfile Empty {
			get
			{
				return new FacebookUserProfile();
			}
		}

		#region IUserProfile implementation
		public string userName {
			get;
			internal set;
		}
		public Texture2D image {
			get;
			private set;
		}
		public string id {
			get;
			internal set;
		}
		public bool isFriend {
			get {
				return m_isFriend;
			}
		}
		public UserState state {
			get;
			private set;
		}
		#endregion

		bool m_isFriend;
	}
}
