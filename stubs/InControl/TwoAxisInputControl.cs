// Stand-in for the input library's TwoAxisInputControl: a stick or d-pad read from its four direction buttons (-1, 0 or 1 on each axis).
namespace InControl {
	public class TwoAxisInputControl {
		private InputControl m_left, m_right, m_down, m_up;

		internal TwoAxisInputControl(InputControl left, InputControl right, InputControl down, InputControl up) {
			m_left = left;
			m_right = right;
			m_down = down;
			m_up = up;
		}

		public float X {
			get { return Axis(m_left, m_right); }
		}

		public float Y {
			get { return Axis(m_down, m_up); }
		}

		public bool IsPressed {
			get { return X != 0f || Y != 0f; }
		}

		private static float Axis(InputControl negative, InputControl positive) {
			return (positive.IsPressed ? 1f : 0f) - (negative.IsPressed ? 1f : 0f);
		}
	}
}
