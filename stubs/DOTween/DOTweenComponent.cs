// Stand-in for the tween library's DOTweenComponent: the hidden object's behaviour that advances every tween each frame.
using UnityEngine;

namespace DG.Tweening.Core {
	internal class DOTweenComponent : MonoBehaviour {
		private void Update() {
			DOTween.Update();
		}
	}
}
