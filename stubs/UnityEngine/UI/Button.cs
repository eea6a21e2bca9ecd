// Stand-in for the Unity engine's UI Button: Invoke on onClick stands for a click.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
