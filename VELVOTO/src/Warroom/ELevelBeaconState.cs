namespace Warroom
{
    /// <summary>
    /// Состояния beacon'ов на WarRoom
    /// </summary>
    public enum ELevelBeaconState
    {
        /// <summary>
        /// Состояние неизвестно и ему присваевается на старте сцены
        /// </summary>
        Unknown,

        /// <summary>
        /// В неактивном состоянии отображается бирюзовым
        /// </summary>
        Inactive,

        /// <summary>
        /// В активном состоянии мигает белым и отображает описание уровня
        /// </summary>
        Active,

        /// <summary>
        /// беакон скрыт(программно убран с уровня)
        /// </summary>
        Hidden
    }
}
