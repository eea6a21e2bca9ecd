/*
 * A view that TutorialAction finds on its GameObject, exposing its transform.
 */
using UnityEngine;

namespace Mimenia.SDK.Tutorial
{
    public class TutorialView : MonoBehaviour
    {
        public Transform Transform => transform;
    }
}
