/*
 * Drives the GUI samples as a user would. A SampleWindow gets its two buttons through Inspector
 * while its object is inactive, then opens, prints on one click and hides itself on the other. A
 * DropTargetSample is found through the IDropTarget interface.
 */
using System;
using System.IO;
using Mimenia.SDK.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuiTests
{
    [Fact]
    public void WindowOpensHandlesAClickAndCloses()
    {
        var gameObject = new GameObject("window");
        gameObject.SetActive(false);
        var window = gameObject.AddComponent<SampleWindow>();
        var closeButton = new GameObject("close").AddComponent<Button>();
        var someButton = new GameObject("some").AddComponent<Button>();
        Inspector.Set(window, "closeButton", closeButton);
        Inspector.Set(window, "someButton", someButton);
        var log = new StringWriter();
        var console = Console.Out;

        window.Open();
        Assert.True(gameObject.activeSelf);
        // Console output is captured only around the someButton click, so the log holds just that
        // line. The original writer is restored before the close click.
        Console.SetOut(log);
        someButton.onClick.Invoke();
        Console.SetOut(console);
        closeButton.onClick.Invoke();

        Assert.Equal("Button click!", log.ToString().Trim());
        Assert.False(gameObject.activeSelf);
        // A SampleWindow added without its buttons set throws NullReferenceException during
        // AddComponent itself.
        Assert.Throws<NullReferenceException>(() => new GameObject("bare").AddComponent<SampleWindow>());
    }

    [Fact]
    public void DropTargetIsFoundAsAnInterfaceAndGivesItsGameObject()
    {
        var gameObject = new GameObject("target");
        gameObject.AddComponent<DropTargetSample>();

        var target = gameObject.GetComponent<IDropTarget>();

        Assert.Same(gameObject, target.GetTarget());
        // The sample supplies no animator and no trigger name.
        Assert.Null(target.GetAnimator());
        Assert.Null(target.GetAnimatorDropTriggerName());
    }
}
