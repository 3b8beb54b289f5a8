// Stand-in for the tween library's TweenCallback: what OnStart, OnComplete and OnStepComplete call.
namespace DG.Tweening {
	public delegate void TweenCallback();
}
