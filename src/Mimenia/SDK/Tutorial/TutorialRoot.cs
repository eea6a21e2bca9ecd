using System;
using System.Collections.Generic;
using Mimenia.SDK.Entities;
using UnityEngine;

namespace Mimenia.SDK.Tutorial
{
    /// <summary>
    /// The top of a tutorial: it holds the targets and conditions of the whole tutorial and owns its
    /// first stage.
    /// </summary>
    public class TutorialRoot : MonoBehaviour, ITutorialStageController
    {
        public TutorialStage stage;

        public bool IsWeak { get; set; }

        public List<EntityBase> Targets { get; } = new List<EntityBase>();

        public List<GameObject> UITargets { get; } = new List<GameObject>();

        public List<Func<bool>> Conditions { get; } = new List<Func<bool>>();

        public bool IsComplete { get; private set; }

        private void Awake()
        {
            RefreshLinks();
        }

        public void StateChange(TutorialStage _stage)
        {
            IsComplete = _stage.IsComplete;
        }

        public void RefreshLinks()
        {
            stage.Owner = this;
            (stage as ITutorialStageController)?.RefreshLinks();
        }
    }
}
