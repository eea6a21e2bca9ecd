using UnityEngine;

namespace Mimenia.SDK.Tutorial
{
    public class TutorialStage : MonoBehaviour, ITutorialStage
    {
        public ITutorialStageController Owner;

        public bool IsComplete { get; private set; }

        /// <summary>
        /// Marks the stage complete and tells its owner.
        /// </summary>
        public void Complete()
        {
            IsComplete = true;
            Owner.StateChange(this);
        }

        public virtual int GetCost()
        {
            return 1;
        }

        public virtual void ResetComplete()
        {
            IsComplete = false;
        }

        /// <summary>
        /// Takes the stage off its GameObject.
        /// </summary>
        public void Destroy()
        {
            Destroy(this);
        }
    }
}
