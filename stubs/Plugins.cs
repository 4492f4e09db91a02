// Stand-ins for DG.Tweening (namespace only), Graph Maker's WMG_Radar_Graph and the particle pack's ParticleSystems base class.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class Placeholder { }
}

public class WMG_Series
{
    public List<Vector2> pointValues = new List<Vector2>();
}

public class WMG_Axis_Graph
{
    public List<Vector2> GenRadar(List<float> values, float offsetX, float offsetY, float degreeOffset)
    {
        List<Vector2> points = new List<Vector2>();
        for (int i = 0; i < values.Count; i++)
        {
            double a = (degreeOffset + 360.0 * i / values.Count) * Math.PI / 180;
            points.Add(new Vector2(offsetX + values[i] * (float)Math.Cos(a), offsetY + values[i] * (float)Math.Sin(a)));
        }
        return points;
    }
}

public class WMG_Radar_Graph : MonoBehaviour
{
    public List<WMG_Series> dataSeries = new List<WMG_Series> { new WMG_Series(), new WMG_Series() };
    public WMG_Axis_Graph theGraph = new WMG_Axis_Graph();
    public Vector2 offset;
    public float degreeOffset = 90;
    public event Action RefreshDoneEvent;

    void Update()
    {
        // RefreshDoneEvent fires every frame here, whether or not anything changed; Graph Maker
        // raises it after a graph refresh.
        if (RefreshDoneEvent != null) RefreshDoneEvent();
    }
}

public class ParticleSystems : MonoBehaviour
{
    public delegate void ParticleSystemsDead();
    public event ParticleSystemsDead onParticleSystemsDeadEvent;
    bool mDead;

    protected virtual void Awake() { }
    protected virtual void Start() { }
    protected virtual void Update() { }

    protected virtual void LateUpdate()
    {
        if (mDead) return;
        foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p.isPlaying) return;
        mDead = true;
        if (onParticleSystemsDeadEvent != null) onParticleSystemsDeadEvent();
    }
}
