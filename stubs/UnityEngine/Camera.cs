// Stand-in for Unity's engine (plain, not Unity rebuilt): a camera with its view maths and visibility messages, no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		private float _aspect = -1f;

		/// <summary>Renderers seen by a camera at the last visibility pass.</summary>
		private static readonly HashSet<Renderer> _visible = new HashSet<Renderer>(ReferenceEqualityComparer.Instance);

		/// <summary>Width over height; until set, that of the part of rect that lies on the screen, as Unity renders
		/// only that part (a rect of height 1.25 is drawn 1 high).</summary>
		public float aspect
		{
			get
			{
				if (_aspect >= 0f) return _aspect;
				float width = Math.Min(rect.x + rect.width, 1f) - Math.Max(rect.x, 0f);
				float height = Math.Min(rect.y + rect.height, 1f) - Math.Max(rect.y, 0f);
				return Screen.width * width / (Screen.height * height);
			}
			set { _aspect = value; }
		}

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.LiveObjects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>Half width and half height of the view at distance depth in front of the camera.</summary>
		private void halfView(float depth, out float halfw, out float halfh)
		{
			halfh = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			halfw = halfh * aspect;
		}

		/// <summary>Viewport (0..1, 0..1, distance) to world; the camera looks along +z, unrotated.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfw, halfh;
			halfView(position.z, out halfw, out halfh);
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x * 2f - 1f) * halfw, p.y + (position.y * 2f - 1f) * halfh, p.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float depth = position.z - p.z, halfw, halfh;
			halfView(depth, out halfw, out halfh);
			return new Vector3((position.x - p.x) / halfw * 0.5f + 0.5f, (position.y - p.y) / halfh * 0.5f + 0.5f, depth);
		}

		private bool sees(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f && v.z >= nearClipPlane && v.z <= farClipPlane;
		}

		/// <summary>Sends OnBecameVisible / OnBecameInvisible to renderers whose position entered / left the view
		/// of every enabled camera that draws their layer. The frame loop calls it after LateUpdate.</summary>
		internal static void UpdateVisibility()
		{
			_visible.RemoveWhere(r => !r || !r.gameObject.activeInHierarchy);
			List<Camera> cameras = new List<Camera>();
			List<Renderer> renderers = new List<Renderer>();
			foreach (GameObject go in EngineHost.LiveObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Camera cam in go.GetComponents<Camera>()) if (cam.enabled) cameras.Add(cam);
				renderers.AddRange(go.GetComponents<Renderer>());
			}
			foreach (Renderer r in renderers)
			{
				bool seen = false;
				if (r.enabled)
					foreach (Camera cam in cameras)
						if ((cam.cullingMask & (1 << r.gameObject.layer)) != 0 && cam.sees(r.transform.position)) { seen = true; break; }
				if (seen ? !_visible.Add(r) : !_visible.Remove(r)) continue;
				EngineHost.Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}
	}
}
