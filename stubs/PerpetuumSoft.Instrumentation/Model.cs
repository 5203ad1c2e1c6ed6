// Stand-in for the model of the commercial gauge-rendering library: the instrument's elements,
// with only the members the gauge calls, built from the stand-in's own plain-text definition.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PerpetuumSoft.Framework.Model;

namespace PerpetuumSoft.Framework.Model
{
    public delegate void PropertyEventHandler(object sender, EventArgs e);
}

namespace PerpetuumSoft.Instrumentation.Model
{
    /// <summary>
    /// An element of the face: a rectangle with a name, drawn as an outline while it and all that
    /// hold it are visible.
    /// </summary>
    public class Element
    {
        private bool visible = true;
        internal Instrument instrument;
        internal Element parent;
        internal readonly List<Element> children = new List<Element>();
        internal RectangleF bounds;

        public string Name { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; instrument.changed(); }
        }

        internal virtual string caption()
        {
            return Name;
        }

        internal virtual void paint(Graphics graphics, Pen pen, Font font)
        {
            graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            graphics.DrawString(caption(), font, Brushes.White, bounds);
        }
    }

    public class Group : Element
    {
    }

    public class Scale : Element
    {
        public double Maximum { get; set; }
    }

    public class Slider : Element
    {
        private double value;

        public event PropertyEventHandler ValueChanged;

        /// <summary>
        /// A knob turns with the mouse across 0 to the Maximum of the scale that holds it.
        /// </summary>
        internal bool Knob { get; set; }

        public double Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                instrument.changed();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        internal override string caption()
        {
            return Name + " " + Value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A joint is drawn as a circle of its Radius around the centre of its rectangle.
    /// </summary>
    public class Joint : Element
    {
        private double radius;

        public double Radius
        {
            get { return radius; }
            set { radius = value; instrument.changed(); }
        }

        internal override void paint(Graphics graphics, Pen pen, Font font)
        {
            float r = (float)Radius;
            PointF centre = new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            graphics.DrawEllipse(Pens.DimGray, centre.X - r, centre.Y - r, 2 * r, 2 * r);
            base.paint(graphics, pen, font);
        }
    }

    public class Instrument
    {
        internal Element root;
        internal event Action Changed;

        /// <summary>
        /// The element of that name, or null.
        /// </summary>
        public object GetObject(string name)
        {
            return find(root, name);
        }

        public void Recalculate()
        {
            changed();
        }

        internal void changed()
        {
            if (Changed != null)
                Changed();
        }

        private static Element find(Element element, string name)
        {
            if (element.Name == name)
                return element;
            foreach (Element child in element.children)
            {
                Element found = find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Builds the instrument from its definition: one element a line, nested by indentation,
        /// as "Type X Y Width Height [Property=Value ...] Name". The first line is the root.
        /// </summary>
        internal static Instrument parse(string text)
        {
            Instrument instrument = new Instrument();
            List<KeyValuePair<int, Element>> open = new List<KeyValuePair<int, Element>>();
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] words = line.Trim().Split(' ');
                Element element = (Element)Activator.CreateInstance(Type.GetType("PerpetuumSoft.Instrumentation.Model." + words[0]));
                element.instrument = instrument;
                float[] box = words.Skip(1).Take(4).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
                element.bounds = new RectangleF(box[0], box[1], box[2], box[3]);
                int next = 5;
                for (; words[next].Contains("="); next++)
                {
                    string[] setting = words[next].Split('=');
                    PropertyInfo property = element.GetType().GetProperty(setting[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    property.SetValue(element, Convert.ChangeType(setting[1], property.PropertyType, CultureInfo.InvariantCulture));
                }
                element.Name = string.Join(" ", words, next, words.Length - next);

                int indent = line.Length - line.TrimStart().Length;
                while (open.Count > 0 && open[open.Count - 1].Key >= indent)
                    open.RemoveAt(open.Count - 1);
                if (open.Count == 0)
                    instrument.root = element;
                else
                {
                    element.parent = open[open.Count - 1].Value;
                    element.parent.children.Add(element);
                }
                open.Add(new KeyValuePair<int, Element>(indent, element));
            }
            return instrument;
        }
    }
}
