// Stand-in for Vectrosity: a VectorLine keeps its points, colours, widths and flags and draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType
    {
        Continuous,
        Discrete,
    }

    public class VectorLine
    {
        private readonly List<Color32> _colors = new List<Color32>();
        private readonly List<float> _widths = new List<float>();
        private float _lineWidth;

        private readonly string _name;
        private readonly Texture _texture;
        private readonly LineType _lineType;

        public List<Vector3> points3;
        public bool smoothWidth;
        public bool smoothColor;
        public int layer;
        public bool active = true;

        /// <summary>
        /// As Vectrosity does, an empty list given with a capacity is filled with zero points up to it.
        /// </summary>
        public VectorLine(string name, List<Vector3> points, Texture texture, float width, LineType lineType)
        {
            _name = name;
            points3 = points;
            while (points3.Count < points3.Capacity)
            {
                points3.Add(Vector3.zero);
            }

            _texture = texture;
            _lineWidth = width;
            _lineType = lineType;
        }

        public static void SetupVectorCanvas()
        {
        }

        /// <summary>
        /// Vectrosity also destroys the line's own objects here; this stub only sets the caller's
        /// reference to null.
        /// </summary>
        public static void Destroy(ref VectorLine line)
        {
            line = null;
        }

        public void SetColor(Color32 color)
        {
            _colors.Clear();
            _colors.Add(color);
        }

        public void SetColors(List<Color32> colors)
        {
            _colors.Clear();
            _colors.AddRange(colors);
        }

        public void SetWidth(float width)
        {
            _lineWidth = width;
        }

        public void SetWidths(List<float> widths)
        {
            _widths.Clear();
            _widths.AddRange(widths);
        }

        public void Draw3D()
        {
        }
    }
}
