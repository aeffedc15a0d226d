// Stand-in for DOTween's small public types: the ease, loop, rotate and path settings and the
// callback and getter/setter delegates, with the values the game names.
namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InQuart,
		OutQuart,
		InOutQuart,
		InQuint,
		OutQuint,
		InOutQuint,
		InExpo,
		OutExpo,
		InOutExpo,
		InCirc,
		OutCirc,
		InOutCirc,
		InElastic,
		OutElastic,
		InOutElastic,
		InBack,
		OutBack,
		InOutBack,
		InBounce,
		OutBounce,
		InOutBounce,
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
	}

	public enum RotateMode
	{
		Fast,
		FastBeyond360,
	}

	public enum PathType
	{
		Linear,
		CatmullRom,
	}

	public enum PathMode
	{
		Full3D,
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}
