// Stand-in for the tween library's Ease: the eases the game uses, OutQuad being the default.
namespace DG.Tweening {
	public enum Ease { OutQuad, InOutQuad, InOutCirc, OutBounce }
}
