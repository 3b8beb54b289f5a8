/// <summary>
/// A successful result carrying the user id it was built with.
/// </summary>
public class AMN_GetUserIdResult : AMN_Result {
	private string m_userId;

	public AMN_GetUserIdResult(string userId) : base(true) {
		m_userId = userId;
	}

	public string UserId {
		get { return m_userId; }
	}
}
