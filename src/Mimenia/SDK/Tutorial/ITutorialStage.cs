namespace Mimenia.SDK.Tutorial
{
    /// <summary>
    /// A stage of a tutorial, as a branch lists it.
    /// </summary>
    public interface ITutorialStage
    {
    }
}
