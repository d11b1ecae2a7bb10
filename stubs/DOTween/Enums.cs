// Stand-in for DOTween: the ease, loop and rotate-mode choices a tween can take.
namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InSine,
		OutSine,
		InOutSine,
		OutQuad,
		InOutQuad,
		InOutQuart,
		OutExpo,
		OutElastic,
		InBack,
		OutBack,
		InOutBack,
		Flash,
		OutFlash
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}

	public enum RotateMode
	{
		Fast,
		WorldAxisAdd
	}

	public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);
}
