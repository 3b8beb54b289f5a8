// Stand-in for the tween library's DG.Tweening.Core.Surrogates namespace: this empty type only makes the game's import of it resolve.
namespace DG.Tweening.Core.Surrogates {
	public struct ColorWrapper {
	}
}
