/*
 * Tests the tutorial tree. A TutorialRoot points to a TutorialSequence whose stages are components
 * and may be sequences themselves. The tests cover adding, inserting, removing and costing stages,
 * and how completing the current stage moves through nested sequences up to the root. They also
 * cover relinking owners and which target and condition stores a sequence shares with its root.
 */
using Mimenia.SDK.Tutorial;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    private static TutorialSequence NewTutorial(out TutorialRoot _root, bool _privateTargetStorage = false)
    {
        var gameObject = new GameObject("tutorial");
        // The root's stage and privateTargetStorage are set before activation, so both are in
        // place when the components wake.
        gameObject.SetActive(false);
        _root = gameObject.AddComponent<TutorialRoot>();
        var sequence = gameObject.AddComponent<TutorialSequence>();
        _root.stage = sequence;
        Inspector.Set(sequence, "privateTargetStorage", _privateTargetStorage);
        gameObject.SetActive(true);
        return sequence;
    }

    [Fact]
    public void StagesAreAddedRemovedAndCosted()
    {
        var sequence = NewTutorial(out _);
        var first = sequence.AddStage<TutorialStage>();
        var last = sequence.AddStage<TutorialStage>();
        // An index inserts at that position instead of appending.
        var inserted = sequence.AddStage<TutorialStage>(1);
        Assert.Equal(new[] { first, inserted, last }, sequence.Stages);

        sequence.RemoveStage(inserted);
        sequence.RemoveStage(0);
        var stranger = NewTutorial(out _).AddStage<TutorialStage>();
        // Removing by stage or by index destroys it. A stage owned by another sequence is left
        // alone and stays alive.
        sequence.RemoveStage(stranger);
        Assert.Equal(new[] { last }, sequence.Stages);
        // Destroyed stages compare equal to null through the engine's overloaded equality.
        Assert.True(first == null && inserted == null);
        Assert.False(stranger == null);

        var nested = sequence.AddStage<TutorialSequence>();
        nested.AddStage<TutorialStage>();
        nested.AddStage<TutorialStage>();
        // Cost counts leaf stages through nested sequences, so last plus two inner stages give 3,
        // and the nested sequence adds nothing itself.
        Assert.Equal(3, sequence.GetCost());
    }

    [Fact]
    public void CurrentStageFollowsCompletionUpToTheRootAndResets()
    {
        var sequence = NewTutorial(out var root);
        var first = sequence.AddStage<TutorialStage>();
        var nested = sequence.AddStage<TutorialSequence>();
        var second = nested.AddStage<TutorialStage>();
        var events = string.Empty;
        sequence.OnStartEvent += _controller => events += "start ";
        sequence.OnStopEvent += _controller => events += "stop";

        Assert.Null(sequence.currentStage);
        // Nothing is current until TryContinue starts the sequence, which raises OnStartEvent.
        sequence.TryContinue();
        Assert.Same(first, sequence.currentStage);
        first.Complete();
        Assert.Same(nested, sequence.currentStage);
        // Completing the nested sequence's only stage completes it, then the outer sequence and
        // the root, and raises OnStopEvent once.
        second.Complete();

        Assert.Null(sequence.currentStage);
        Assert.True(nested.IsComplete && root.IsComplete);
        Assert.Equal("start stop", events);
        // ResetComplete clears completion on every stage, nested ones included.
        sequence.ResetComplete();
        Assert.False(sequence.IsComplete || first.IsComplete || nested.IsComplete || second.IsComplete);
    }

    [Fact]
    public void RefreshLinksDropsDestroyedStagesAndRelinksNestedOnes()
    {
        var sequence = NewTutorial(out _);
        var dropped = sequence.AddStage<TutorialStage>();
        var nested = sequence.AddStage<TutorialSequence>();
        var inner = nested.AddStage<TutorialStage>();
        nested.Owner = null;
        inner.Owner = null;
        // Owners are cleared by hand and one stage is destroyed. RefreshLinks must drop the
        // destroyed entry and reset owners down into nested sequences.
        dropped.Destroy();

        sequence.RefreshLinks();

        Assert.Equal(new TutorialStage[] { nested }, sequence.Stages);
        Assert.Same(sequence, nested.Owner);
        Assert.Same(nested, inner.Owner);
    }

    [Fact]
    public void TargetsAreTheOwnersUnlessPrivateWhileWeaknessAndConditionsAlwaysAre()
    {
        var shared = NewTutorial(out var root);
        var own = NewTutorial(out var ownRoot, true);

        // Setting IsWeak on a sequence sets it on its root.
        shared.IsWeak = true;

        Assert.True(root.IsWeak);
        // Without private storage a sequence hands out its root's target lists. With it, it keeps
        // its own, while conditions come from the root either way.
        Assert.Same(root.Targets, shared.Targets);
        Assert.Same(root.UITargets, shared.UITargets);
        Assert.NotSame(ownRoot.Targets, own.Targets);
        Assert.NotSame(ownRoot.UITargets, own.UITargets);
        Assert.Same(ownRoot.Conditions, own.Conditions);
    }
}
