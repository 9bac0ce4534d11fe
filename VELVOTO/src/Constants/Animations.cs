/*
 * Holds animator parameter and state names as string constants, plus float and int values used to
 * time and count animations. Code that drives animators passes these strings to them, so each
 * string value has to match a name defined in the animator controllers. The nested Grenadier class
 * and the trailing numeric constants are timing and count values, not parameter names.
 */
namespace Constants
{
    /// <summary>
    /// Содержит константы для аниматоров
    /// </summary>
    public static class Animations
    {
        public const string Speed = "Speed";
        public const string Melee = "Melee";
        public const string Die = "Die";
        public const string DeathID = "DeathID";
        public const string PunchID = "PunchID";
        public const string FistPunch = "FistPunch";
        public const string FistPunchMove = "FistPunchMove";
        public const string TakeDamage = "TakeDamage";
        public const string TakeDamageType = "TakeDamageType";
        public const string JumpStart = "JumpStart";
        public const string JumpEnd = "JumpEnd";
        public const string Throw = "Throw";
        /// <summary>
        /// Groups the float timing values that belong to this enemy type apart from the shared
        /// parameter names.
        /// </summary>
        public static class Grenadier
        {
            public const float AnimationUpdateDelay = 0.4f;
            public const float FromIdleToRunTransitionSpeed = 1f;
        };
        public const string ThrowDistance = "ThrowDistance";
        public const string Move = "Move";
        public const string RightPunch = "RightPunch";
        public const string Idle = "Idle";
        public const string RightFightStance = "RightFightStance";
        public const string FightStance = "FightStance";
        /// <summary>
        /// The constant name and its string value differ; the animator only sees the value
        /// "EndPunch".
        /// </summary>
        public const string SlomoAttackFinish = "EndPunch";
        /// <summary>
        /// Also named differently from its value; lookups use "LaserAttack".
        /// </summary>
        public const string SpaceManLaser = "LaserAttack";
        public const string RightLaser = "RightLaser";
        public const string Hover = "Hover";
        public const string RegularLaser = "RegularLaser";
        public const string ReleaseLaser = "ReleaseLaser";
        public const string RegularLaserInterupted = "RegularLaserInterupted";
        public const string ShieldThrow = "ThrowShield";
        public const string ShieldThrowType = "ThrowType";
        public const string ShieldCatch = "CatchShield";
        public const string PrepareForShieldCatch = "PrepareForShieldCatch";
        public const string BossIntro = "Intro";
        public const string BossTaunt = "Taunt";
        /// <summary>
        /// This is a count, not a parameter name, so it is never passed to an animator as a key.
        /// </summary>
        public const int DeathAnimationCount = 8;
        /// <summary>
        /// The taunt and intro durations below are in seconds and are separate per boss character.
        /// </summary>
        public const float SpaceManTauntAnimationDuration = 6f;
        public const float HeroGuyTauntAnimationDuration = 1f;
        public const float BossanovaTauntAnimationDurtaion = 2f;
        public const float SpaceManIntroDuration = 8f;
        public const float HeroGuyIntroDuration = 6f;        
        public const float BossanovaIntroDuration = 8f;
    }
}
