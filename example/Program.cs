/*
 * Builds a window that shows a plot host's rendered bitmap in a picture box and forwards the
 * picture box's mouse events to the host, which passes them on to its plottables. A yellow sine
 * wave, a visible zoom rectangle, a cyan marker and an orange two-line cursor are added. After
 * every forwarded mouse event the host is rendered again and the new image replaces the old one.
 * The cursor's Dragged handler writes the dragged positions back into LinePositions, so the lines
 * stay where they were dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ScottPlot;
using ScottPlot.Plottable;

namespace Plottables.Example
{
    /// <summary>
    /// A window with a wave, a measurement cursor, a marker and a zoom rectangle on the plot host.
    /// Drag the cursor lines, the marker on the left edge or the rectangle with the mouse.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var host = new PlotHost(640, 400, new AxisLimits(0, 100, -50, 50));

            // There is one row of 200 samples. An amplitude of 40 keeps the wave inside the Y
            // limits of -50 to 50.
            var samples = new double[1, 200];
            for (int j = 0; j < 200; j++)
                samples[0, j] = 40 * Math.Sin(j / 10.0);
            var wave = new WavePlot { YTs = samples, SampleRate = 2, Color = Color.Yellow };

            var zoom = new ZoomRectangleArea(host.Dimensions, host.XAxis, host.YAxis) { IsVisible = true, Label = "Zoom" };

            // The marker keeps this bitmap for all three of its images, so only the Graphics is
            // disposed here and the bitmap is not.
            var markerImage = new Bitmap(24, 24);
            using (Graphics gfx = Graphics.FromImage(markerImage))
                gfx.FillPolygon(Brushes.Cyan, new[] { new Point(0, 0), new Point(14, 0), new Point(23, 12), new Point(14, 23), new Point(0, 23) });
            var marker = new VLIndicationArea(host.Dimensions, true) { Label = "T", Color = Color.Cyan, UnFullBitmap = markerImage, UpBitmap = markerImage, DownBitmap = markerImage };

            var cursor = new CursorPlot(host.Dimensions, false)
            {
                LinePositions = (30, 70, new double[] { 0, 0 }, new double[] { 0, 0 }),
                Colors = (Color.Orange, null, null),
            };
            // The cursor draws its lines where LinePositions says, so a drag is kept there.
            cursor.Dragged += (sender, args) => cursor.LinePositions = (cursor.GetPosition(CursorPlot.LineFocus.A), cursor.GetPosition(CursorPlot.LineFocus.B), cursor.LinePositions.Item3, cursor.LinePositions.Item4);

            host.Plottables.AddRange(new IPlottable[] { wave, zoom, marker, cursor });

            var picture = new PictureBox { Dock = DockStyle.Fill, Image = host.Render() };
            // The new render is assigned before the old image is disposed, so the picture box
            // never holds a disposed image.
            void Show()
            {
                Image old = picture.Image;
                picture.Image = host.Render();
                old.Dispose();
            }
            picture.MouseDown += (sender, e) => { host.MouseDown(e.X, e.Y); Show(); };
            picture.MouseMove += (sender, e) =>
            {
                // Moves are forwarded only while the left button is held, so hovering over the
                // plot never drags anything.
                if (e.Button == MouseButtons.Left)
                {
                    host.MouseMove(e.X, e.Y);
                    Show();
                }
            };
            picture.MouseUp += (sender, e) => { host.MouseUp(e.X, e.Y); Show(); };

            // The client size matches the host's pixel size. With the docked PictureBox drawing
            // the image unscaled at its top-left, mouse coordinates are the same as host pixel
            // coordinates.
            var form = new Form { Text = "Plottables", ClientSize = new Size(host.Width, host.Height) };
            form.Controls.Add(picture);
            Application.Run(form);
        }
    }
}
