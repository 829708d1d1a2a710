/*
 * Orbits this camera around target at a fixed distance. Its direction comes from a clamped pitch
 * and a free yaw, and a zoom factor sets the orthographic size. Drag and Zoom only change those
 * stored values; a coroutine started in OnEnable and stopped in OnDisable moves, resizes and aims
 * the camera every frame. Awake fetches the Camera before that coroutine first runs, then calls
 * Reset.
 */
using System;
using UnityEngine;
using System.Collections;
using BRIREVAN.Events;

public class CameraRotation : MonoBehaviour
{
    public GameObject target;
    public float distance = 2.0f;
    public float defaultSize = 6f;
    public float defaultXAngle = 40f;
    public float defaultYAngle = -90f;
    public float movementLerp = 0.1f;
    public float maxXAngle = 89f;
    public float minXAngle = 0f;
    public float maxZoom = 2f;
    public float minZoom = 0.5f;
    public float zoomFactor = 1.2f;

    /// <summary>
    /// This value is below minZoom, so Reset's SetZoom clamps it: Max(0.5, Min(2, 0.125)) gives a
    /// starting zoom of 0.5.
    /// </summary>
    private float defautZoom = 0.125f;

    private float zoom;

    private float xAngle;
    private float yAngle;

    private Vector3 direction;

    private Camera camera;
    private Coroutine transformCoroutine;

    private void Awake()
    {
        camera = gameObject.GetComponent<Camera>();

        Reset();
    }

    public void Reset()
    {
        SetZoom(defautZoom);
        SetAngles(defaultXAngle, defaultYAngle);
    }

    void OnEnable()
    {
        transformCoroutine = StartCoroutine("TransformCoroutine");
    }

    void OnDisable()
    {
        StopCoroutine(transformCoroutine);
    }

    IEnumerator TransformCoroutine()
    {
        while(true)
        {
            Vector3 relativePos = transform.position - target.transform.position;
            relativePos = Vector3.Lerp(relativePos.normalized, direction, movementLerp);
            Vector3 newPos = relativePos.normalized;

            // Recovers the current scale from the size and eases it toward zoom: with defaultSize
            // 6, size 6 and zoom 0.5, scale becomes 0.95 and size about 6.32.
            float scale = Mathf.Lerp((defaultSize / camera.orthographicSize), zoom, movementLerp);

            camera.orthographicSize = defaultSize / scale;

            transform.position = target.transform.position + newPos * distance;
            transform.LookAt(target.transform);
            
            yield return null;
        }
    }

    private void SetAngles(float x, float y)
    {
        xAngle = Math.Max(minXAngle, Math.Min(maxXAngle, x));
        yAngle = y;

        UpdateDirection();
    }

    private void SetZoom (float value)
    {
        zoom = Math.Max(minZoom, Math.Min(maxZoom, value));
    }

    private void UpdateDirection()
    {
        Quaternion xQ = Quaternion.AngleAxis(xAngle, Vector3.right);
        Quaternion yQ = Quaternion.AngleAxis(yAngle, Vector3.up);

        direction = xQ * Vector3.forward;
        direction = yQ * direction;
        // Negated so direction points from the target to where the camera should sit.
        direction *= -1;
    }

    public void Zoom (float v)
    {
        if (v == 0)
            return;

        SetZoom (zoom + v);
    }

    public void Drag (float x, float y)
    {
        if (x == 0 && y == 0)
            return;

        SetAngles(xAngle - y, yAngle + x);
    }
}
