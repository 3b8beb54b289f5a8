// Stand-in for the tween library's DG.Tweening.Plugins.Options namespace: this empty type only makes the game's import of it resolve.
namespace DG.Tweening.Plugins.Options {
	public struct FloatOptions {
	}
}
