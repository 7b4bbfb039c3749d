// Stand-in for LeanTween's LeanTweenType: the eases the game asks for.
public enum LeanTweenType
{
    linear,
    easeInOutQuad,
    easeInOutCubic,
}
