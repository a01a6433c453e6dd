// Stand-in for the FastLineRenderer line library: plain; nothing is drawn, the lines appended are kept for reading.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.FastLineRenderer
{
    public enum FastLineRendererLineJoin
    {
        None,
        AdjustPosition
    }

    public class FastLineRendererProperties
    {
        public Vector3 Start;
        public Vector3 End;
        public float Radius;
        public Color Color;
        public Vector3 Velocity;
        public float AngularVelocity;
        public FastLineRendererLineJoin LineJoin;
    }

    public class FastLineRenderer : MonoBehaviour
    {
        public struct Line
        {
            public Vector3 Start;
            public Vector3 End;
            public Color Color;
            public float Radius;
        }

        public List<Line> Lines = new List<Line>();
        public bool Ended;
        public bool Applied;

        // The template only carries the library's drawing settings, which the stand-in does not have.
        public static FastLineRenderer CreateWithParent(GameObject parent, FastLineRenderer template)
        {
            return parent.AddComponent<FastLineRenderer>();
        }

        public bool AppendLine(FastLineRendererProperties props)
        {
            Lines.Add(new Line { Start = props.Start, End = props.End, Color = props.Color, Radius = props.Radius });
            return true;
        }

        public void EndLine(FastLineRendererProperties props)
        {
            Ended = true;
        }

        public void Apply(bool clear)
        {
            Applied = true;
        }
    }
}
