/// <summary>
/// Carries only the flag passed to the base; the billing manager passes its test-mode value in.
/// </summary>
public class AMN_SdkAvailableResult : AMN_Result {

	public AMN_SdkAvailableResult(bool success) : base(success) {}
		
}
