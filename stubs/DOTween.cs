// Stand-in for DOTween (DG.Tweening): DOScale and From(), stepped by Engine's frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        Transform target;
        Vector3 from, to;
        float duration, elapsed;

        internal Tweener(Transform target, Vector3 to, float duration)
        {
            this.target = target;
            from = target.localScale;
            this.to = to;
            this.duration = duration;
            Engine.tweens.Add(this);
        }

        /// <summary>Runs from the end value back to the scale the object has.</summary>
        public Tweener From()
        {
            Vector3 start = to;
            to = from;
            from = start;
            target.localScale = start;
            return this;
        }

        /// <summary>Moves the scale on by dt; false once done or once the object is destroyed.</summary>
        internal bool Step(float dt)
        {
            if (!target) return false;
            elapsed += dt;
            float k = Math.Min(1, elapsed / duration);
            target.localScale = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
            return k < 1;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
