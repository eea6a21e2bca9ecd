/*
 * A minimal IDropTarget that reports its own GameObject as the target and supplies neither an
 * animator nor a drop trigger name.
 */
using Mimenia.SDK.GUI;
using UnityEngine;

public class DropTargetSample: MonoBehaviour, IDropTarget
{
    public GameObject GetTarget()
    {
        return gameObject;
    }

    public Animator GetAnimator()
    {
        return null;
    }

    public string GetAnimatorDropTriggerName()
    {
        return null;
    }
}
