/*
 * A window shown and hidden by activating its GameObject: Open activates before calling OnOpen,
 * and Close calls OnClose before deactivating.
 */
using UnityEngine;

namespace Mimenia.SDK.GUI
{
    public abstract class WindowBase : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        public abstract void OnOpen();

        public abstract void OnClose();

        public void Open()
        {
            gameObject.SetActive(true);
            OnOpen();
        }

        public void Close()
        {
            OnClose();
            gameObject.SetActive(false);
        }
    }
}
