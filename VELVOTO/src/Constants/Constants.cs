using UnityEngine;

namespace Constants
{
	public static class Gameplay
	{
		public const float GravityY = 9.81f;

		/// <summary>
		/// When an enemy attampts to shoot player, it first displays a warning about future attack. This constant
		/// desribes delay between attack, and displaying a warning.
		/// </summary>
		public const float PlayerEnemyShootingConfirmationTime = 0.15f;

		/// <summary>
		/// Same as above, but for melee attack in special melee configrmation routine.
		/// </summary>
		public const float PlayerEnemyMeleeConfirmationTime = 0.25f;

		/// <summary>
		/// Time delay between player decides to move to the waypoint and actual movement to it.
		/// At this time VR interface does some camera movements as well.
		/// </summary>
		public const float PlayerTravelConfirmationTime = 0.5f;

		/// <summary>
		/// Explosive interactable event duration.
		/// </summary>
		public const float ExplosiveInteractableConfirmationTime = 0.05f;

		/// <summary>
		/// Delay between level unlocking and level loading. Time for playing the locking effect one HUD.
		/// </summary>
		public const float UnlockableInteractableConfitmationTime = 0.5f;

		/// <summary>
		/// HeroGuy boss: Delay between warning on a building and destroying it.
		/// </summary>
		public const float HeroGuyBossSHieldConfirmationTime = 0.1f;

		/// <summary>
		/// General distance for enemies to attck player with Melee attack and when player is ready for attack.
		/// </summary>
		public const float MeleeCombatDistance = 2.5f;

		/// <summary>
		/// When navagent is used for travel points, this distance determines how close agent should be to the destination.
		/// </summary>
		public const float NavAgentStoppingDistance = 0.25f;

		/// <summary>
		/// Random distance variation towards destination position. This is used to distribute well enemies around target
		/// when some event is triggerred. Otherwise they overlap each other.
		/// </summary>
		public const float NavAgentDestinationPositionVariation = 0.5f;

		/// <summary>
		/// NavAgent movement speed of Spaceman (OP only).
		/// </summary>
		public const float BossNavAgentSpeed = 6.0f;

		/// <summary>
		/// Enemies' movement speed when they spawn on waypoints.
		/// </summary>
		public const float RegularNavAgentSpeed = 4.0f;

		/// <summary>
		/// Navagent acceleration speed.
		/// </summary>
		public const float NavAgentAcceleration = 15.0f;
		
		/// <summary>
		/// Navagent rotation speed.
		/// </summary>
		public const float NavAgentAngularSpeed = 250.0f;

		/// <summary>
		/// NavAgent actual distance at which waypoint is considered reached.
		/// It helps to avoid jitter at the end of path movement.
		/// </summary>
		public const float WaypointReachDistance = 0.25f;

		/// <summary>
		/// Enemies' health values.
		/// </summary>
		public const int NormalEnemyHealth = 100;
		public static readonly int[] BossanovaHealth = new int[] { 1700, 2000 }; 	// 17 Disks health points for damage 100 (with shield in hand). 
		public const int LargeEnemyHealth = 300; 									// 3 Disks health points for damage 100 
		public static readonly int[] SpaceManHealth = new int[] {1700, 2000, 2300};
		public static readonly int[] HeroGuyHealth = new int[] {1700, 2000, 2300};

		/// <summary>
		/// Space Man conjuring speed.
		/// </summary>
		public const float EnemyAimingSpeed = 10.0f;

		/// <summary>
		/// Grenadier throwing frequency per second (when he is in sight).
		/// </summary>
		public const float GrenadierThrowingFrequency = 8.0f;

		/// <summary>
		/// Boss Anova's boss throwing frequency per second (when he is in sight).
		/// </summary>
		public const float BossanovaThrowingFrequency = 4.0f;

		/// <summary>
		/// Nubmer of melee cycles for Boss Anova.
		/// </summary>
		public const int BossanovaMeleeCycles = 3;
		public static readonly float[] SpaceManAttackFrequency = new float[] {3.0f, 3.5f, 4.0f};
		public static readonly int[] SpaceManAttackCyclesCount = new int[] {3, 4, 5};
		public static readonly int[] HeroGuyAttackCyclesCount = new int[] { 3, 4, 6 };

		public const float SpaceManBeamGravity = 2.0f;
		public const float SpaceManBeamTriggeringDistance = 1.0f;

		/// <summary>
		/// HeroGuy boss: Time to return from far periphery back to HeroGuy's hands with shield.
		/// </summary>
		public const float HeroGuyShieldReturnTime = 0.8f;

		/// <summary>
		/// HeroGuy boss: Distance to player for making an impact with a shield.
		/// </summary>
		public const float HeroGuyTriggeringDistance = 1.0f;

		/// <summary>
		/// HeroGuy boss: shield flight angles on different difficulty levels.
		/// </summary>
		public static readonly float[] HeroGuyShieldFlightDuration = new float[] {2.75f, 2.5f, 2.25f};
		public static readonly float[][] HeroGuyShieldFlightAngles = new float[][]
		{
			new float[] {45, -45},
			new float[] {45, -45},
			new float[] {45, -45}
		};

		/// <summary>
		/// Disk range bounds and matching return times.
		/// </summary>
		public static readonly float[][] DiskRangesAndReturnTimes = new float[][]
		{
			new float[] {4f, 0.2f},
			new float[] {12f, 0.3f},
			new float[] {float.MaxValue, 0.4f}
		};

		/// <summary>
		/// Exploding throwables distance and gravity
		/// </summary>
		public const float ExplosiveThrowableTriggeringDistance = 2f;
		public const float ExplosiveThrowableGravity = 3f;

		/// <summary>
		/// Overrun Game Over trigger value
		/// </summary>
		public const int NormalDifficultyOverrunValue = 5;
		public const int HardDifficultyOverrunValue = 3;

		/// <summary>
		/// Speed when player projecile moves towards the target. Speed of enemy projectiles.
		/// </summary>
		public const float DiskMovementSpeed = 30.0f;

		/// <summary>
		/// Damage value when player projecile hits the enemy. Damage for mass region affection projectiles.
		/// </summary>
		public const int DiskDamage = 100;
		
		/// <summary>
		/// Speed of spin. (negative for clockwise spin)
		/// </summary>
		public const float DiskSpinSpeed = -600;

		/// <summary>
		/// Time for rotation to horizontal position. Time downtime before moving towards the target.
		/// </summary>
		public const float DiskRotHorizontallyTime = 0.2f;
		
		/// <summary>
		/// Projectile forceMultiplier when enemy has been killed by it.
		/// </summary>
		public const float DiskForceMultiplier = 20.0f;
		public const float PunchForceMultiplier = 0.7f;

		/// <summary>
		/// Blaster speed when it moves towards the target.
		/// </summary>
		public const float BlasterBeamMovementSpeed = 30.0f;
		/// <summary>
		/// Damage value when Blaster beam hits the enemy
		/// </summary>
		public const int BlasterBeamDamage = 100;

		/// <summary>
		/// The speed of projectile when it moves towards the target.
		/// </summary>
		public const float CougarProjectileMovementSpeed = 30.0f;

		/// <summary>
		/// The damage value when cougar proectile hits the player.
		/// </summary>
		public const int CougarProjectileDamage = 100;

		/// <summary>
		/// Default value on the GameTimer.
		/// </summary>
		public const float DefaultTimerValue = 30f;
		/// <summary>
		/// Seconds that player is given when he destoys an enemy.
		/// </summary>
		public const float TimeGrantedByEachKill = 1.5f;

		/// <summary>
		/// Game time after enemy death when it should be destroyed.
		/// </summary>
		public const float EnemyDeathDestroyTime = 5f;

		/// <summary>
		/// Threshold of dotproduct of either player forward to enemy-player position,
		/// or of dotproduct of enemy forward to enemy-player position. Absolute positive value,
		/// where zero means that either player or enemy face something else that each other.
		/// </summary>
		public const float RequiredPlayerLookEnemyPositionDotProductAbs = 0.8f;

		/// <summary>
		/// Time that enemy needs to wait after being hit until continuing the previous action.
		/// </summary>
		public const float EnemyAfterHitRecoveryTime = 1.5f;

		public const float MeleeCombatInteractableReactionTime = 3f;

		public const float EnemyWaitForPlayerResponceTime = 3f;

		public const float SpecialMeleeConfirmationTime = 0.25f;

		public const float StunByLargeHenchmenDuration = 2.0f;

		public const float StunByExplosiveThrowable = 2f;

		public const float FlashbangWhiteTime = 2.0f;

		public const float StunBySpaceManBeam = 2.0f;

		public const float BossLevelFirstEncounterWaitTime = 1.0f;

		#region Captain Prefab Specific Part
		public const float HGSuperPowerShootDelay = 7.0f;
		public const int SuperPowerDiskDamage = 400;

		#endregion
		#region IronMan Prefab Specific Part
		public const float IronManSuperPowerDuration = 7.0f;
		public const int SuperBlasterBeamDamagePerSecond = 100;
		#endregion   

		public static readonly float[] SuperMeterTimeMultiplier = new[] { 1.0f, 1.5f, 2.0f, 3.0f };
		public static readonly float[] SuperMeterTimeMultiplierWithBooster = new[] { 1.5f, 2.25f, 3.0f, 4.5f };

		public static class SuperMeter
		{
			public const float FillAnimationSpeed = 1.0f;  
			public const int MaxPointCount = 45;
			public const float DrainDelay = 5.0f;
			public const float TimeRequiredForDrainingOnePoint = 1.5f;

			/// <summary>
			/// This segment bounds are used for colorization of points on the super power meter.
			/// </summary>
			public static readonly float[] FirstSegmentFillBounds = new[] {0.14f, 0.35f};
			public static readonly float[] SecondSegmentFillBounds = new[] {0.356f, 0.645f};
			public static readonly float[] ThrirdSegmentFillBounds = new[] {0.65f, 0.856f};

			public const int PointsPerEnemy = 5;
			public const int PointsPerEnemyWithBooster = 9;
		}

		private static int _introState = -1;
		public static int IntroState
		{
			get
			{
				if (_introState == -1) _introState = Animator.StringToHash("Gameplay.Intro");
				return _introState;
			}
		}
	}

	public static class Scene
	{
		public const string GameplayContainerName = "[Gameplay]";

		public const string ContentGroupName = "[Content]";

		public const string EnemiesGroupName = "[Enemies]";

		public static class Tags
		{
			public const string GameManagers = "GameManagers";

			public const string PanelsContainer = "PanelsContainer";

			public const string GameplayContainer = "GameplayContainer";
		}

		public static GameObject GetContentGroup
		{
			get
			{
				GameObject go = GameObject.Find("/" + ContentGroupName);
				if (go == null)
				{
					go = new GameObject(ContentGroupName);
					ResetGameObjectTransform(ref go);
				}

				return go;
			}
		}

		public static T GetHelperInContent<T>() where T : Component
		{
			GameObject group = GameObject.Find("/" + ContentGroupName);
			return GetHelper<T>(group);
		}

		public static T GetHelper<T>(GameObject parent) where T : Component
		{
			T result = null;
			
			if (parent == null)
			{
				result = GameObject.FindObjectOfType<T>();
			}
			else
			{
				result = parent.GetComponentInChildren<T>(true);
			}

			return result;
		}

		public static GameObject GetEnemiesGroup()
		{
			GameObject go = GameObject.Find("/" + ContentGroupName + "/" + EnemiesGroupName);
			if (go == null)
			{
				GameObject group = GameObject.Find("/" + ContentGroupName);
				if (group != null)
				{
					go = new GameObject(EnemiesGroupName);
					go.transform.SetParent(group.transform);
					ResetGameObjectTransform(ref go);
				}
				else
				{
					#if UNITY_EDITOR
					Debug.LogError("There is no content group!");
					#endif
				}
			}
			
			return go;
		}

		public static void ResetGameObjectTransform(ref GameObject go)
		{
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
		}
	}
}
