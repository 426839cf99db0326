// Stand-in for DOTween (DG.Tweening): the enums and the callback delegate. Eases are not used: every
// tween moves linearly.
namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, InOutSine, OutQuad, InOutQuad, InOutCubic, InQuart, OutQuart, InOutExpo, OutBack }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    // CatmullRom paths are followed as straight segments too
    public enum PathType { Linear, CatmullRom }

    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
