// Stand-in for the HOTween tweening library (Holoville.HOTween, not served by any package registry),
// written from the calls that the game's scripts make; not HOTween's source. HOTween.To animates each named
// property or field of the target to its value over the time, driven by the frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal List<(string name, object value)> props = new List<(string, object)>();
        public TweenParms Prop(string name, object value)
        {
            props.Add((name, value));
            return this;
        }
    }

    public static class HOTween
    {
        public static void To(object target, float duration, TweenParms parms)
        {
            GameObject go = ((Component)target).gameObject;
            foreach (Tweener old in go.components.OfType<Tweener>().Where(t => t.target == target).ToList()) Object.Destroy(old);
            Tweener tweener = go.AddComponent<Tweener>();
            tweener.target = target;
            tweener.duration = duration;
            foreach (var (name, value) in parms.props)
            {
                MemberInfo member = (MemberInfo)target.GetType().GetProperty(name) ?? target.GetType().GetField(name);
                tweener.props.Add((member, Get(member, target), value));
            }
        }

        static object Get(MemberInfo m, object target) => m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target);

        internal class Tweener : MonoBehaviour
        {
            internal object target;
            internal float duration, elapsed;
            internal List<(MemberInfo member, object from, object to)> props = new List<(MemberInfo, object, object)>();

            void Update()
            {
                elapsed += Time.deltaTime;
                float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
                float e = 1 - (1 - p) * (1 - p);
                foreach (var (member, from, to) in props)
                {
                    object value = to is Vector3 v ? Vector3.LerpUnclamped((Vector3)from, v, e) : (object)((float)from + ((float)to - (float)from) * e);
                    if (member is PropertyInfo prop) prop.SetValue(target, value); else ((FieldInfo)member).SetValue(target, value);
                }
                if (p >= 1) Destroy(this);
            }
        }
    }
}
