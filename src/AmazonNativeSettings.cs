using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The billing plug-in's settings, read from the AmazonNativeSettings resource.
/// </summary>
public class AmazonNativeSettings : MonoBehaviour {
	public List<string> InAppProducts = new List<string>();

	public static AmazonNativeSettings Instance {
		get { return Resources.Load<AmazonNativeSettings>("AmazonNativeSettings"); }
	}
}
