/*
 * Draws a pie chart in its own window from the arrays that ShowPieChart stores before showing the
 * form, and each paint, resizes included, recomputes everything from them. OnPaint draws the
 * legend at the right edge first. It then lays out the slices and labels around an origin at
 * radius 100, and scales and moves that drawing into the space left of the legend. Colours come
 * from one table by index.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace EventReader.Forms
{
    /// <summary>
    /// Shows a pie chart in its own window: labelled slices, with the legend on the right.
    /// </summary>
    public class PieGraphView : Form
    {
        /// <summary>
        /// Slice i and legend row i both use colour i mod 10, so the eleventh slice repeats the
        /// first colour.
        /// </summary>
        private static readonly Color[] sliceColors = { Color.SteelBlue, Color.Orange, Color.ForestGreen, Color.Crimson,
            Color.MediumPurple, Color.SaddleBrown, Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan };
        private string[] labels;
        private string[] legend;
        private decimal[] values;
        private float[] offsets;

        public PieGraphView()
        {
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 420);
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The arrays hold one element per slice; an offset pulls its slice out of the pie by
        /// that fraction of the radius.
        /// </summary>
        public void ShowPieChart(string caption, string[] labels, string[] legend, decimal[] values, float[] offsets)
        {
            this.Text = caption;
            this.labels = labels;
            this.legend = legend;
            this.values = values;
            this.offsets = offsets;
            this.Show();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float total = (float)this.values.Sum();
            // The legend column is as wide as the widest legend text plus 40 pixels for the swatch
            // and margins.
            float legendWidth = this.legend.Max(text => g.MeasureString(text, this.Font).Width) + 40;
            for (int i = 0; i < this.legend.Length; i++)
            {
                float y = 10 + i * (this.Font.Height + 4);
                using (Brush brush = new SolidBrush(sliceColors[i % sliceColors.Length]))
                    g.FillRectangle(brush, this.ClientSize.Width - legendWidth + 10, y, 12, 12);
                g.DrawString(this.legend[i], this.Font, Brushes.Black, this.ClientSize.Width - legendWidth + 28, y);
            }

            // The pie is laid out around (0, 0) with radius 100; the bounds grow to hold the labels
            // and then the whole drawing is scaled to fit the space left of the legend.
            const float radius = 100f;
            RectangleF bounds = new RectangleF(-radius, -radius, 2 * radius, 2 * radius);
            RectangleF[] labelRects = new RectangleF[this.values.Length];
            PointF[] shifts = new PointF[this.values.Length];
            // In GDI+ an angle of -90 degrees points straight up, and sweeps run clockwise from
            // there.
            float start = -90f;
            for (int i = 0; i < this.values.Length; i++)
            {
                // Each sweep is the value's share of 360 degrees; for example, values 1 and 3 give
                // sweeps of 90 and 270.
                float sweep = 360f * (float)this.values[i] / total;
                double middle = (start + sweep / 2) * Math.PI / 180;
                // The offset moves the slice along its middle angle, so an offset of 0.1 pulls it
                // 10 units out from a radius of 100.
                shifts[i] = new PointF((float)Math.Cos(middle) * this.offsets[i] * radius, (float)Math.Sin(middle) * this.offsets[i] * radius);
                SizeF size = g.MeasureString(this.labels[i], this.Font);
                PointF anchor = new PointF(shifts[i].X + (float)Math.Cos(middle) * radius * 1.1f, shifts[i].Y + (float)Math.Sin(middle) * radius * 1.1f);
                // Labels sit at 1.1 times the radius: on the right half the text begins at the
                // anchor and on the left half it ends there, so it runs away from the pie.
                labelRects[i] = new RectangleF(Math.Cos(middle) >= 0 ? anchor.X : anchor.X - size.Width, anchor.Y - size.Height / 2, size.Width, size.Height);
                GraphicsUtil.IncludePoint(ref bounds, labelRects[i].Location);
                GraphicsUtil.IncludePoint(ref bounds, new PointF(labelRects[i].Right, labelRects[i].Bottom));
                start += sweep;
            }
            float width = Math.Max(this.ClientSize.Width - legendWidth - 20, 10);
            // Takes whichever is tighter, the free width or the height less 20 pixels, for the
            // grown bounds, and the first translation then centres the result.
            float scale = Math.Min(width / bounds.Width, (this.ClientSize.Height - 20) / bounds.Height);
            g.TranslateTransform(10 + (width - bounds.Width * scale) / 2, (this.ClientSize.Height - bounds.Height * scale) / 2);
            g.ScaleTransform(scale, scale);
            // Called last, so it acts first on each point: it moves the top-left corner of the
            // bounds to the origin before scaling.
            g.TranslateTransform(-bounds.X, -bounds.Y);

            start = -90f;
            for (int i = 0; i < this.values.Length; i++)
            {
                float sweep = 360f * (float)this.values[i] / total;
                RectangleF slice = new RectangleF(shifts[i].X - radius, shifts[i].Y - radius, 2 * radius, 2 * radius);
                using (Brush brush = new SolidBrush(sliceColors[i % sliceColors.Length]))
                    g.FillPie(brush, slice.X, slice.Y, slice.Width, slice.Height, start, sweep);
                g.DrawPie(Pens.White, slice.X, slice.Y, slice.Width, slice.Height, start, sweep);
                g.DrawString(this.labels[i], this.Font, Brushes.Black, labelRects[i].Location);
                start += sweep;
            }
        }
    }
}
