// Stand-in for the tween library's DG.Tweening.Plugins namespace: this empty type only makes the game's import of it resolve.
namespace DG.Tweening.Plugins {
	public class FloatPlugin {
	}
}
