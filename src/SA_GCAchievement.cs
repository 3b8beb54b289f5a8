/// <summary>
/// Declares a public class with no members of its own.
/// </summary>
public class SA_GCAchievement {
}
