/*
 * DOColor helpers for SpriteRenderer, UILabel and UISprite. Each builds a DOTween tween from
 * getter and setter lambdas on the target's color and returns the Tweener so callers can chain
 * easing or delays.
 */
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening;
using UnityEngine;

public static class DOTweenExtension {

    public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) {
        return DOTween.To(()=> target.color, x => target.color = x, endValue, duration);
    }

    public static Tweener DOColor(this UILabel target, Color endValue, float duration)
    {
        return DOTween.To(()=> target.color, x => target.color = x, endValue, duration);
    }

    public static Tweener DOColor(this UISprite target, Color endValue, float duration)
    {
        return DOTween.To(()=> target.color, x => target.color = x, endValue, duration);
    }

}
