// Stand-in for UnityEngine's Camera (Unity engine, not available here): holds its values and projects
// with a simple pinhole model over the Screen size; draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Camera : Behaviour
{
    static readonly List<Camera> s_All = new List<Camera>();

    // Host side: when set (and alive), Camera.main returns this camera.
    public static Camera MainOverride { get; set; }

    public Camera() { s_All.Add(this); }

    public static Camera main
    {
        get
        {
            if (MainOverride != null) return MainOverride;
            s_All.RemoveAll(c => c.m_Destroyed);
            foreach (var c in s_All)
                if (c.isActiveAndEnabled && c.CompareTag("MainCamera") && !Engine.IsAsset(c.gameObject)) return c;
            return null;
        }
    }
    internal static void ResetState() { MainOverride = null; s_All.Clear(); }

    public float fieldOfView { get; set; } = 60f;
    public bool orthographic { get; set; }
    public float orthographicSize { get; set; } = 5f;
    public float nearClipPlane { get; set; } = 0.3f;
    public RenderTexture targetTexture { get; set; }
    public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    /// <summary>
    /// Always sized from Screen, even when targetTexture is set; Unity then uses the texture's
    /// size.
    /// </summary>
    public int pixelWidth => Math.Max(1, (int)(Screen.width * rect.width));
    public int pixelHeight => Math.Max(1, (int)(Screen.height * rect.height));
    public float aspect { get => m_Aspect ?? (float)pixelWidth / pixelHeight; set => m_Aspect = value; }
    float? m_Aspect;

    float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

    // Camera-space direction (z = 1) or offset for a viewport point (0..1).
    Vector3 ViewportToLocal(Vector3 v, float z)
    {
        float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
        if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
        return new Vector3(nx * TanHalf * aspect * z, ny * TanHalf * z, z);
    }

    public Vector3 WorldToViewportPoint(Vector3 p)
    {
        Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        if (orthographic)
            return new Vector3(l.x / (orthographicSize * aspect) * 0.5f + 0.5f, l.y / orthographicSize * 0.5f + 0.5f, l.z);
        float z = l.z == 0f ? 1e-6f : l.z;
        return new Vector3(l.x / (z * TanHalf * aspect) * 0.5f + 0.5f, l.y / (z * TanHalf) * 0.5f + 0.5f, l.z);
    }
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        Vector3 v = WorldToViewportPoint(p);
        return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
    }
    /// <summary>
    /// The rect's x and y offset is neither subtracted here nor added in WorldToScreenPoint, so
    /// only a rect starting at the origin matches Unity.
    /// </summary>
    public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
    public Ray ViewportPointToRay(Vector3 v)
    {
        Quaternion r = transform.rotation;
        if (orthographic)
        {
            Vector3 o = ViewportToLocal(v, nearClipPlane);
            return new Ray(transform.position + r * o, r * Vector3.forward);
        }
        Vector3 d = ViewportToLocal(v, 1f);
        return new Ray(transform.position + r * (d * nearClipPlane), r * d);
    }
    public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
}
