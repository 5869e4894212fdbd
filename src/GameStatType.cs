/// <summary>
/// Kinds of tracked game statistics, covering combat, economy, time, status effects and streaks,
/// numbered from 0 in declaration order.
/// </summary>
public enum GameStatType
{
    Waves,
    Kills,
    Cash,
    Items,
    NoDmgKillStreak,
    DamageTaken,
    GameTime,
    GamesPlayed,
    BulletFired,
    BulletHit,
    PowerShots,
    ChestsBought,
    Deaths,
    DragonsFound,
    GoldenEnemiesKilled,
    BossesKilled,
    Poisoned,
    Frozen,
    Cursed,
    EmptyChestBought,
    KillsThisStreak
}
