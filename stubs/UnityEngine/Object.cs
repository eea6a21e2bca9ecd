// Stand-in for the Unity engine's Object: a destroyed object compares equal to null, as in the engine.
namespace UnityEngine
{
    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        /// <summary>
        /// Unity delays destruction until after the current frame and sends OnDestroy. This stub
        /// flags the object and drops a component from its GameObject at once, sending nothing.
        /// </summary>
        public static void Destroy(Object _object)
        {
            _object.destroyed = true;
            if (_object is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (_object is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        public static bool operator ==(Object _a, Object _b)
        {
            var aNull = ReferenceEquals(_a, null) || _a.destroyed;
            var bNull = ReferenceEquals(_b, null) || _b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        /// <summary>
        /// Unity's Equals treats a destroyed object as equal to null, as == does here; this stub's
        /// Equals compares references only.
        /// </summary>
        public override bool Equals(object _other)
        {
            return base.Equals(_other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
