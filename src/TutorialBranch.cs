/*
 * An abstract tutorial action that holds an ordered list of child stages of type T. The stages are
 * added as hidden components on the same GameObject and owned by this branch. stageIndex selects
 * the current stage, while subclasses decide transitions through StateChange and TryContinue and
 * provide the start and stop events. Targets, UI targets, conditions and weakness come from the
 * owner unless privateTargetStorage gives the branch its own target lists. The branch's cost is
 * the sum of its stages' costs.
 */
using System;
using System.Collections.Generic;
using Mimenia.SDK.Entities;
using Mimenia.SDK.Tutorial;
using UnityEngine;

// Stage that combines multiple sub-stages sequentaly
public abstract class TutorialBranch<T> : TutorialAction, ITutorialStageController where T : TutorialStage
{
    protected int stageIndex;

    [Tooltip("Если истина - компонент использует собственный список целей вместо списка целей родителя")]
    [HideInInspector]
    [SerializeField]
    private bool privateTargetStorage;

    [NonSerialized]
    public List<EntityBase> targets;
    
    [NonSerialized]
    public List<GameObject> uiTargets;
    

    // Select next stage, previous stage tried to complete too many times or skipped by user
    public abstract void StateChange(TutorialStage _stage);

    public virtual TutorialStage currentStage
    {
        // An index outside the list, such as -1, gives null.
        get { return stageIndex >= 0 && stageIndex < Stages.Count ? Stages[stageIndex] : null; }
        // A value that is absent or not of type T gives -1, so currentStage then reads as null.
        protected set { stageIndex = Stages.IndexOf(value as T); }
    }

    public bool IsWeak
    {
        get { return Owner.IsWeak; }
        set { Owner.IsWeak = value; }
    }

    
    public override int GetCost()
    {
        // Null stage entries add nothing to the cost.
        var cost = 0;
        foreach (var stage in Stages)
        {
            if (stage != null)
            {
                cost += stage.GetCost();
            }
        }
        return cost;
    }
    
    
    [HideInInspector]
    public List<T> Stages = new List<T>();

    public virtual TutorialStage AddStage(Type _type, int _position = -1)
    {
        var stage = (TutorialStage) gameObject.AddComponent(_type);
        stage.hideFlags = HideFlags.HideInInspector;
        
        stage.Owner = this;
        // A negative position appends the stage. Otherwise it is inserted there, and List.Insert
        // throws if the position exceeds Count.
        if (_position < 0)
        {
            Stages.Add(stage as T);
        }
        else
        {
            Stages.Insert(_position, stage as T);
        }
        return stage;
    }

    public TP AddStage<TP>(int _position = -1) where TP : TutorialStage
    {
        return (TP)AddStage(typeof(TP), _position);
    }
    
    protected TutorialStage LastStage()
    {
        if (Stages.Count == 0)
        {
            return null;
        }
        return Stages[Stages.Count - 1];
    }
    
    public void RemoveStage(TutorialStage _stage)
    {
        // A stage that is not in the list is left alive.
        if (!Stages.Remove(_stage as T))
        {
            return;
        }

        _stage.Destroy();
    }
    
    public void RemoveStage(int _position)
    {
        RemoveStage(Stages[_position]);
    }
    
    public void UpdateFromObjects()
    {
        // do nothing
    }
    
    /// <summary>
    /// When targets is null, the owner's list is returned.
    /// </summary>
    public List<EntityBase> Targets => targets ?? Owner.Targets;
    
    public List<GameObject> UITargets => uiTargets ?? Owner.UITargets;

    public List<Func<bool>> Conditions => Owner.Conditions;

    public override void ResetComplete()
    {
        base.ResetComplete();
        foreach (var stage in Stages)
        {
            stage.ResetComplete();
        }
    }

    public Transform GetNode()
    {
        return View.Transform;
    }

    protected virtual void OnEnable()
    {
        RefreshLinks();

        // Fresh empty lists are created on every enable, replacing any earlier contents.
        if (privateTargetStorage)
        {
            targets = new List<EntityBase>();
            uiTargets = new List<GameObject>();
        }

    }
    
    public void RefreshLinks()
    {
        // Iterating backwards keeps RemoveAt from shifting entries that have not been visited yet.
        for (var i = Stages.Count - 1; i >= 0; i--)
        {
            var stage = Stages[i];
            if (stage == null)
            {
                Stages.RemoveAt(i);
                Debug.LogWarning("Removing NULL stage for "+name+" at position "+i);
                continue;
            }
            stage.Owner = this;
 
            // Stages that are themselves controllers relink their own children recursively.
            var ctrl = stage as ITutorialStageController;
            ctrl?.RefreshLinks();
        }
    }
    
    public List<ITutorialStage> GetStages()
    {
        // Returns a new list, so changes to the result do not touch Stages.
        var result = new List<ITutorialStage>(Stages.Count);
        foreach (TutorialStage stage in Stages)
        {
            result.Add(stage);
        }
        return result;
    }
    
    public abstract event Action<ITutorialStageController> OnStartEvent;
    
    public abstract event Action<ITutorialStageController> OnStopEvent;
    
    public abstract void TryContinue();
}
