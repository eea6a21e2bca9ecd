using System;
using System.Collections.Generic;
using Mimenia.SDK.Entities;
using UnityEngine;

namespace Mimenia.SDK.Tutorial
{
    /// <summary>
    /// The owner of tutorial stages: what a stage asks of it.
    /// </summary>
    public interface ITutorialStageController
    {
        bool IsWeak { get; set; }

        List<EntityBase> Targets { get; }

        List<GameObject> UITargets { get; }

        List<Func<bool>> Conditions { get; }

        void StateChange(TutorialStage _stage);

        void RefreshLinks();
    }
}
