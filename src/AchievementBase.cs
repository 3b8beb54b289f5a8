/*
 * Keeps achievement progress in step between the game and an outside service. Refresh with a
 * fraction compares the service's completion with the game's own value divided by the target. If
 * the service is ahead, it raises the in-game value. If the game is ahead, it sends the game's
 * value back. The constructor hooks Submit to the game's value-changed callback, so every in-game
 * change also reports the current value and target.
 */
using UnityEngine;
using System;

public abstract class AchievementBase {
    public string ID;

    public abstract void Refresh(float servicePercentageComplete);

    public abstract void Refresh(int serviceStepsComplete);
}

public class SimpleAchievement : AchievementBase {

    private Func<double> m_valueFromGame;
    private Action<double> m_setValueInGame;
    private SubmitDelegate m_submitAchievement;
    private double m_target;

    public delegate void SubmitDelegate(string id, double value, double target);

    public SimpleAchievement(
        string id,
        double target,
        Func<double> valueFromGame,
        Action<double> setValueInGame,
        SubmitDelegate submitAchievement,
        Action<Action<double, double>> attachToValueChanged) {
        ID = id;
        m_target = target;
        m_valueFromGame = valueFromGame;
        m_setValueInGame = setValueInGame;
        m_submitAchievement = submitAchievement;
        // Submit ignores both arguments and rereads the game value, so any caller's values are
        // replaced by the current one.
        attachToValueChanged(Submit);
    }

    public override void Refresh(float servicePercentageComplete) {
        var inGamePercentageComplete = m_valueFromGame() / m_target;
        var newValue = m_target * servicePercentageComplete;
        // Example: target 100, game value 30 (0.3), service 0.5 sets the game to 50; game 70 (0.7)
        // against 0.5 submits instead; equal fractions do nothing.
        if (servicePercentageComplete > inGamePercentageComplete) {
            m_setValueInGame(newValue);
        } else if (inGamePercentageComplete > servicePercentageComplete) {
            Submit(m_valueFromGame(), m_valueFromGame());
        }
    }

    public override void Refresh(int serviceStepsComplete) {
        DEBUG.ERROR("unimplemented function");
    }

    private void Submit(double increment, double value) {
        m_submitAchievement(ID, m_valueFromGame(), m_target);
    }
}
