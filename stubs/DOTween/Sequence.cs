// Stand-in for the tween library's Sequence: runs its appended tweens one after another, each with its own delay.
using System.Collections.Generic;

namespace DG.Tweening {
	public class Sequence : Tween {
		internal List<Tween> m_items = new List<Tween>();
		private int m_index;

		internal override bool Run(ref float dt) {
			for (; m_index < m_items.Count; m_index++) {
				if (!m_items[m_index].Advance(ref dt)) {
					return false;
				}
			}
			return true;
		}
	}
}
