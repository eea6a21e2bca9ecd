namespace Mimenia.SDK.Tutorial
{
    /// <summary>
    /// A stage that points at something through the view on its GameObject.
    /// </summary>
    public class TutorialAction : TutorialStage
    {
        public TutorialView View => GetComponent<TutorialView>();
    }
}
