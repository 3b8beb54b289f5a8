// Stand-in for the tween library's LoopType: Restart starts each loop over, Yoyo runs every other one backwards.
namespace DG.Tweening {
	public enum LoopType { Restart, Yoyo }
}
