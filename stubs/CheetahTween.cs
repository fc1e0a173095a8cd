// Replacement for the Cheetah tween library, written from its callers in src/: each tween moves its object's
// local position out by Move and back over Duration seconds.
using UnityEngine;

namespace Cheetah.Common.Tween
{
	[System.Serializable]
	public class TweenMove
	{
		public Vector3 Move;
		public float Duration;
	}

	public class TweenComponent : MonoBehaviour
	{
		public TweenMove[] Tweens;
		int playing = -1;
		float elapsed;
		Vector3 start;

		void Update()
		{
			if (playing < 0)
				return;
			elapsed += Time.deltaTime;
			float t = Mathf.Clamp01(elapsed / Tweens[playing].Duration);
			transform.localPosition = start + Tweens[playing].Move * Mathf.Sin(t * Mathf.PI);
			if (t >= 1f)
				playing = -1;
		}

		public void PlayTween(int index)
		{
			if (playing < 0)
				start = transform.localPosition;
			playing = index;
			elapsed = 0f;
		}

		public void StopTween(int index, bool reset)
		{
			if (playing != index)
				return;
			playing = -1;
			if (reset)
				transform.localPosition = start;
		}
	}
}

// Cheetah.Utils: HpBarApplier names it and uses nothing from it; C# needs a type in it for the namespace to exist.
namespace Cheetah.Utils
{
	internal static class Placeholder
	{
	}
}
