using System;
using Mimenia.SDK.Tutorial;

/// <summary>
/// The sequential branch: its stages run one after another, and after the last one it completes toward
/// its own owner.
/// </summary>
public class TutorialSequence : TutorialBranch<TutorialStage>
{
    public override event Action<ITutorialStageController> OnStartEvent;

    public override event Action<ITutorialStageController> OnStopEvent;

    private void Awake()
    {
        // No stage is current until TryContinue.
        stageIndex = -1;
    }

    public override void TryContinue()
    {
        if (currentStage != null)
        {
            return;
        }
        stageIndex = 0;
        OnStartEvent?.Invoke(this);
    }

    public override void StateChange(TutorialStage _stage)
    {
        stageIndex = Stages.IndexOf(_stage) + 1;
        if (currentStage == null)
        {
            OnStopEvent?.Invoke(this);
            Complete();
        }
    }
}
