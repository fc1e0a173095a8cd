// Replacement for the EZCameraShake plug-in, written from its callers in src/: shakes the camera it sits on.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		internal List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
		Vector3 lastOffset;

		void Awake()
		{
			Instance = this;
		}

		void Update()
		{
			var offset = Vector3.zero;
			foreach (var shake in shakes.ToArray())
			{
				offset += shake.Step(Time.deltaTime);
				if (shake.DeleteOnInactive && shake.IsInactive)
					shakes.Remove(shake);
			}
			// The offset given last frame is taken back, so the camera's own motion is kept.
			transform.localPosition += offset - lastOffset;
			lastOffset = offset;
		}

		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			var shake = StartShake(magnitude, roughness, fadeInTime);
			shake.fadeOutAfterIn = fadeOutTime;
			shake.DeleteOnInactive = true;
			return shake;
		}

		public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
		{
			var shake = new CameraShakeInstance(magnitude, roughness);
			shake.StartFadeIn(fadeInTime);
			shakes.Add(shake);
			return shake;
		}
	}

	public class CameraShakeInstance
	{
		public float ScaleMagnitude = 1f;
		public bool DeleteOnInactive;
		internal float fadeOutAfterIn = -1f;
		readonly float magnitude, roughness;
		float fade, fadeRate, tick;

		internal CameraShakeInstance(float magnitude, float roughness)
		{
			this.magnitude = magnitude;
			this.roughness = roughness;
		}

		internal bool IsInactive => fade <= 0f && fadeRate < 0f;

		public void StartFadeIn(float time)
		{
			fadeRate = time > 0f ? 1f / time : 1e9f;
		}

		public void StartFadeOut(float time)
		{
			fadeRate = time > 0f ? -1f / time : -1e9f;
		}

		internal Vector3 Step(float deltaTime)
		{
			fade = Mathf.Clamp01(fade + fadeRate * deltaTime);
			if (fade >= 1f && fadeOutAfterIn >= 0f)
				StartFadeOut(fadeOutAfterIn);
			tick += deltaTime * roughness;
			// The plug-in samples Perlin noise and also rotates the camera. This stub only moves
			// the position in x and y, along sine and cosine curves scaled by the current fade.
			return new Vector3(Mathf.Sin(tick), Mathf.Cos(tick * 1.3f), 0f) * (magnitude * fade * ScaleMagnitude);
		}
	}
}
