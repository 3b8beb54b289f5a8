// Stand-in for the engine's SerializeField: every field that holds data is copied by Instantiate anyway.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}
