// Stand-in for the engine's ExecuteInEditMode: there is no editor, so it changes nothing.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}
}
