/*
 * Draws every value of every series in the YTs table as a filled, downward-pointing triangle along
 * the top edge of the data area, placed horizontally at SamplePeriod times the value plus OffsetX.
 * Render hands the bitmap to RenderSingle, which stops on an empty table and opens a Graphics for
 * it. RenderTriangles then clamps the index range, locks the table, clips to the data area and
 * calls DrawTriangle for each point.
 */
using ScottPlot.Drawing;
using System.Collections.Generic;
using System.Drawing;

namespace ScottPlot.Plottable
{
    /// <summary>
    /// This plottable displays each sample value as a triangle marker along the top of the data area
    /// </summary>
    public class MarkerTrianglesPlot : WavePlotBase<double>
    {
        /// <summary>
        /// In pixels; the triangle's top edge is twice this wide and its height is 1.4 times it, so
        /// 6 gives 12 by 8.4.
        /// </summary>
        public int HalfSideLength = 6;
        public double Rotation;
        public Alignment Alignment;
        public Color BorderColor;
        public float BorderSize;
        public Color TriangleColor;

        public MarkerTrianglesPlot() : base()
        {
            this.Strategy = new MinMaxSearchStrategies.LinearDoubleOnlyMinMaxStrategy();
        }

        public override string ToString()
        {
            return $"PlottableMarkerImages  )";
        }

        public override void Render(PlotDimensions dims, Graphics gfx, Bitmap bmp, bool lowQuality = false)
        {
            // Drawing goes through a Graphics that RenderSingle creates from bmp, not through the
            // gfx passed in.
            RenderSingle(dims, bmp, lowQuality);
        }

        private void RenderSingle(PlotDimensions dims, Bitmap bmp, bool lowQuality = false)
        {
            if (_YTs.GetLength(0) == 0 || _YTs.GetLength(1) == 0)
                return;

            using (Graphics gfx = GDI.Graphics(bmp, dims, lowQuality))
            using (Brush brush = GDI.Brush(Color))
            using (Pen penLD = GDI.Pen(Color, (float)LineWidth, LineStyle, true))
            using (Pen penHD = GDI.Pen(Color, (float)LineWidth, LineStyle.Solid, true))
            {
                // A triangle is placed by its value, not by its index, so every renderable value
                // is drawn and the clip cuts the triangles out of view.
                RenderTriangles(dims, gfx, MinRenderIndex, MaxRenderIndex, brush, penLD, penHD);
            }
        }

        // Draws a triangle for every visible sample of each series onto the graphics surface,
        // clipped to the data area.
        private void RenderTriangles(PlotDimensions dims, Graphics gfx,
            int visibleIndex1, int visibleIndex2, Brush brush, Pen penLD, Pen penHD)
        {

            // Capacity for indices visibleIndex1 through visibleIndex2 + 1, e.g. 0 and 9 give 11;
            // the clamping below can only lower the count.
            int singlePointSize = visibleIndex2 - visibleIndex1 + 2;
            List<PointF> visiblePoints = new List<PointF>(singlePointSize);

            // Capping at the column count minus 2 keeps j, which runs to visibleIndex2 + 1, inside
            // the row: with 100 columns and 500 requested, the cap is 98 and the loop stops at 99.
            if (visibleIndex2 > _YTs.GetLength(1) - 2)
                visibleIndex2 = _YTs.GetLength(1) - 2;
            if (visibleIndex2 > MaxRenderIndex - 1)
                visibleIndex2 = MaxRenderIndex - 1;
            if (visibleIndex1 < 0)
                visibleIndex1 = 0;
            if (visibleIndex1 < MinRenderIndex)
                visibleIndex1 = MinRenderIndex;

            // Held while the table is read, so code that locks the same object can't change it
            // mid-draw.
            lock (YTs.SyncRoot)
            {
                gfx.SetClip(new RectangleF(dims.DataOffsetX, dims.DataOffsetY + 1, dims.DataWidth, dims.DataHeight));

                using var brush2 = new SolidBrush(TriangleColor);

                for (int i = 0; i < YTs.GetLength(0); i++)
                {
                    var yArray = new double[YTs.GetLength(1)];

                    for (var j = 0; j < YTs.GetLength(1); j++)
                    {
                        yArray[j] = YTs[i,j];
                    }

                    for (int j = visibleIndex1; j <= visibleIndex2 + 1; j++)
                    {
                        // Height never depends on the value, since y is the pixel of YMax; with
                        // SamplePeriod 2, value 3 and OffsetX 1, x is the pixel of 7.
                        float y = dims.GetPixelY(dims.YMax);
                        float x = dims.GetPixelX(SamplePeriod * yArray[j] + OffsetX);
                        PointF p = new PointF(x, y);
                        visiblePoints.Add(p);
                    }

                    PointF[] pointFs = visiblePoints.ToArray();

                    if (pointFs.Length > 0)
                    {
                            foreach (var pointf in pointFs)
                            {
                                DrawTriangle(pointf, gfx, HalfSideLength, brush2);
                            }
                    }
                    // The list is reused, so it is emptied before the next series.
                    visiblePoints.Clear();

                }

                gfx.ResetClip();
            }
        }

        /// <summary>
        /// Screen y grows downward, so the third vertex puts the tip below pointF; halfSideLength 6
        /// at (100, 20) gives (94, 20), (106, 20) and (100, 28.4).
        /// </summary>
        public void DrawTriangle(PointF pointF, Graphics g, int halfSideLength, SolidBrush color)
        {
            PointF[] pointFs = {
                new PointF(pointF.X-halfSideLength, pointF.Y),new PointF(pointF.X+halfSideLength, pointF.Y),
                new PointF(pointF.X, pointF.Y+halfSideLength*1.4f)};
            g.FillPolygon(color, pointFs);
        }
    }
}
