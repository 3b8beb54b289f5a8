/// <summary>
/// The base of the billing plug-in's results: whether the request succeeded.
/// </summary>
public class AMN_Result {
	private bool m_isSucceeded;

	public AMN_Result(bool success) {
		m_isSucceeded = success;
	}

	public bool IsSucceeded {
		get { return m_isSucceeded; }
	}
}
