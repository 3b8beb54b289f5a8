// Stand-in for the tween library's DG.Tweening.Plugins.Core.PathCore namespace: this empty type only makes the game's import of it resolve.
namespace DG.Tweening.Plugins.Core.PathCore {
	public struct ControlPoint {
	}
}
