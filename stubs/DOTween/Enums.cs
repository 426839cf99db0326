// Stand-in for DOTween (DG.Tweening), written for this project: the enums and the callback delegate. Eases are not used: every
// tween moves linearly.
namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, InOutSine, OutQuad, InOutQuad, InOutCubic, InQuart, OutQuart, InOutExpo, OutBack }

    public enum LoopType { Restart, Yoyo }

    /// <summary>Fast: the shortest way to the end angles; FastBeyond360: the angles as given (full turns kept);
    /// LocalAxisAdd: the angles are added to the start rotation, in local axes.</summary>
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    /// <summary>Every path is followed as straight segments between its points.</summary>
    public enum PathType { Linear, CatmullRom }

    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
