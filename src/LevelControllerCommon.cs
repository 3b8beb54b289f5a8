using UnityEngine;
using DG.Tweening;

/// <summary>
/// What every level controller does at the start of a game and at each level change.
/// </summary>
public static class LevelControllerCommon {
	public const float HUE_STEP = 0.17f;		// How far round the colour wheel each level moves

	public static void ResetColours(ColourController colourController, float hue) {
		colourController.BaseColour = new HSV(hue, ColourController.SATURATION, ColourController.VALUE).ToColor();
		colourController.Value = ColourController.VALUE;
	}

	/// <summary>
	/// Over the transition time the level colour moves on by HUE_STEP, and the camera's field of
	/// view widens to the given value in the first half and returns in the second.
	/// </summary>
	public static void StartTransition(PlayerController playerController, ColourController colourController, float fov, float time) {
		HSV next = colourController.BaseColour.ToHSV();
		next.H = (next.H + HUE_STEP) % 1.0f;
		DOTween.To(() => colourController.BaseColour, x => colourController.BaseColour = x, next.ToColor(), time);

		Camera camera = Camera.main;
		Sequence fovSequence = DOTween.Sequence();
		fovSequence.Append(DOTween.To(() => camera.fieldOfView, x => camera.fieldOfView = x, fov, time * 0.5f).SetEase(Ease.InOutQuad));
		fovSequence.Append(DOTween.To(() => camera.fieldOfView, x => camera.fieldOfView = x, CameraController.FOV, time * 0.5f).SetEase(Ease.InOutQuad));
		fovSequence.Play();
	}

	public static void RefreshDifficultyLevels(TrackSectionPicker trackSectionPicker, ObstacleController obstacleController) {
		trackSectionPicker.IncreaseDifficulty();
		obstacleController.IncreaseDifficulty();
	}
}
