/// <summary>
/// Declares no named values, so only its default value exists.
/// </summary>
public enum LeaderboardScope {
}
