// Stand-in for the tween library's DOSetter: writes the tweened value.
namespace DG.Tweening.Core {
	public delegate void DOSetter<in T>(T pNewValue);
}
