// Stand-in for Curvy splines (not the real library): a linear polyline through the spline's child transforms.
using System.Collections.Generic;
using UnityEngine;

public enum CurvyInterpolation { Linear }

/// <summary>One control point: a child transform of the spline.</summary>
public class CurvySplineSegment
{
    public Transform Transform { get; private set; }

    public CurvySplineSegment(Transform transform)
    {
        Transform = transform;
    }
}

public class CurvySpline : MonoBehaviour
{
    /// <summary>Stored only; positions are always joined by straight lines here.</summary>
    public CurvyInterpolation Interpolation;

    /// <summary>The child transforms, in order.</summary>
    public List<CurvySplineSegment> ControlPoints
    {
        get
        {
            var points = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++) points.Add(new CurvySplineSegment(transform.GetChild(i)));
            return points;
        }
    }

    /// <summary>Nothing to rebuild: the polyline is read from the current positions on each call.</summary>
    public void RefreshImmediately(bool controlPoints, bool segments, bool skipIfNotDirty)
    {
    }

    /// <summary>The point at this world distance along the polyline, clamped to its ends.</summary>
    public Vector3 InterpolateByDistance(float distance)
    {
        int count = transform.childCount;
        if (count == 0) return transform.position;
        Vector3 previous = transform.GetChild(0).position;
        if (distance <= 0) return previous;
        for (int i = 1; i < count; i++)
        {
            Vector3 next = transform.GetChild(i).position;
            float segment = Vector3.Distance(previous, next);
            if (distance <= segment && segment > 0) return Vector3.Lerp(previous, next, distance / segment);
            distance -= segment;
            previous = next;
        }
        return previous;
    }
}
