// Stand-in for DOTween (DG.Tweening): DOFade moves a Graphic's alpha to endValue over duration seconds of scaled
// time, a step each frame of the stand-in player loop.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            float elapsed = 0;
            Engine.Tweens.Add(() =>
            {
                elapsed += Time.deltaTime;
                float done = duration > 0 ? System.Math.Min(elapsed / duration, 1) : 1;
                target.color.a = start + (endValue - start) * done;
                return done < 1;
            });
        }
    }
}
