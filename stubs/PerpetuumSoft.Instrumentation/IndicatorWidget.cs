// Stand-in for the commercial gauge-rendering library's widget: it paints each visible element
// of its instrument as a plain outline with its name, and turns knobs with the mouse.
using System;
using System.Drawing;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;

namespace PerpetuumSoft.Instrumentation.Windows.Forms
{
    public class IndicatorWidget : UserControl
    {
        private string instrumentationStream;
        private double zoomScale = 1.0;
        private Slider knob;

        public IndicatorWidget()
        {
            DoubleBuffered = true;
        }

        public Instrument Instrument { get; private set; }

        public bool HideFocusRectangle { get; set; }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public string SliderName { get; set; }

        /// <summary>
        /// The instrument's definition; setting it builds the Instrument.
        /// </summary>
        public string InstrumentationStream
        {
            get { return instrumentationStream; }
            set
            {
                instrumentationStream = value;
                Instrument = Instrument.parse(value);
                Instrument.Changed += Invalidate;
            }
        }

        public double ZoomScale
        {
            get { return zoomScale; }
            set { zoomScale = value; Invalidate(); }
        }

        /// <summary>
        /// The innermost visible element under the point, else the instrument's root element.
        /// </summary>
        public Element GetElementAt(int x, int y)
        {
            return innermost(Instrument.root, new PointF((float)(x / zoomScale), (float)(y / zoomScale)));
        }

        private static Element innermost(Element element, PointF point)
        {
            for (int i = element.children.Count - 1; i >= 0; i--)
            {
                Element child = element.children[i];
                if (child.Visible && child.bounds.Contains(point))
                    return innermost(child, point);
            }
            return element;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
            e.Graphics.ScaleTransform((float)zoomScale, (float)zoomScale);
            using (Font font = new Font(FontFamily.GenericSansSerif, 6.5f))
            {
                paint(e.Graphics, font, Instrument.root);
            }
        }

        private static void paint(Graphics graphics, Font font, Element element)
        {
            if (!element.Visible)
                return;
            element.paint(graphics, Pens.LightGreen, font);
            foreach (Element child in element.children)
                paint(graphics, font, child);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            knob = null;
            for (Element element = GetElementAt(e.X, e.Y); e.Button == MouseButtons.Left && element != null; element = element.parent)
            {
                if (element is Slider && ((Slider)element).Knob)
                {
                    knob = (Slider)element;
                    break;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (knob != null)
                turn(e.Location);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            knob = null;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Sets the knob to the mouse's angle around its centre, clockwise from the top, across 0
        /// to its scale's Maximum. Turning past the top passes from one end to the other.
        /// </summary>
        private void turn(Point location)
        {
            Element scale = knob.parent;
            while (!(scale is Scale))
                scale = scale.parent;
            double maximum = ((Scale)scale).Maximum;
            double x = location.X / zoomScale - (knob.bounds.X + knob.bounds.Width / 2);
            double y = (knob.bounds.Y + knob.bounds.Height / 2) - location.Y / zoomScale;
            double angle = Math.Atan2(x, y);
            if (angle < 0)
                angle += 2 * Math.PI;
            double value = angle / (2 * Math.PI) * maximum;
            if (Math.Abs(value - knob.Value) > maximum / 2)
            {
                double end = knob.Value > value ? maximum : 0.0;
                knob.Value = end;
                knob.Value = maximum - end;
            }
            knob.Value = value;
        }
    }
}
