using System;

/// <summary>
/// A screen or HUD that UIController shows and hides with timed transitions.
/// </summary>
public interface IGameScreen {
	void Show(float time, float delay, Action onBackPressed = null);
	void Hide(float time, float delay);
}
