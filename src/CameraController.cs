/*
 * Makes the camera follow the player in LateUpdate, keeping the starting rotation offset and a
 * height offset along the camera's own up axis. When a track sequence with a gap starts, a DOTween
 * sequence bounces that height to zero as the player reaches the gap and back to the default
 * afterwards.
 */
using UnityEngine;
using DG.Tweening;

public class CameraController : MonoBehaviour {

    public MainController MainController;

    public const float FOV = 100.0f;

    private float m_defaultYOffset;
    private Quaternion m_rotOffset = Quaternion.identity;
    private float m_yOffset;

    void Awake() {
        m_yOffset = m_defaultYOffset = transform.position.y;
        m_rotOffset = transform.rotation;
        // Subscribed here and removed in OnDestroy, so a destroyed camera is not called by later
        // sequences.
        TrackSectionSequence.OnSequenceTraversalStarted += UpdateYOffset;
    }

    void OnDestroy() {
        TrackSectionSequence.OnSequenceTraversalStarted -= UpdateYOffset;
    }

	void LateUpdate () {

        if (MainController.Loaded) {
            transform.rotation = MainController.PlayerController.transform.rotation * m_rotOffset;
            // transform.up is read after the rotation above is set, so the offset follows the new
            // orientation.
            transform.position = MainController.PlayerController.transform.position + transform.up * m_yOffset;
        }

	}

    private void UpdateYOffset(TrackSectionSequence sequence) {

        if (sequence.HasAGap) {

            float YOffset = 0.0f;

            SpeedController SC = MainController.PlayerController.Speed;

            float TimeToGapStart = SC.TimeToCoverDistance(sequence.GapStartDistance);
            // Example: gap start 2 s away, gap end 4 s away gives 4 - 2 - 0.5 - 0.25 = 1.25 s of
            // delay. This wait is added after the first 0.5 s tween finishes.
            float TimeToMaxOffset = SC.TimeToCoverDistance(sequence.GapEndDistance) - TimeToGapStart - 0.5f - 0.25f;

            Sequence MySequence = DOTween.Sequence();
            MySequence.Append(DOTween.To(() => m_yOffset, x => m_yOffset = x, YOffset, 0.5f).SetEase(Ease.OutBounce).SetDelay(TimeToGapStart));
            MySequence.Append(DOTween.To(() => m_yOffset, x => m_yOffset = x, m_defaultYOffset, 0.5f).SetEase(Ease.OutBounce).SetDelay(TimeToMaxOffset));
            MySequence.Play();

        }
    }
}
