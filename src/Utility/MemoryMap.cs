using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Utility
{
    /// <summary>
    /// The shared memory maps that the simulator interface fills. Each map is backed by a file
    /// named after it in the temp folder, so that another process sees the same bytes. Its layout
    /// is the fields of its values class, in order: a double takes 8 bytes, a float 4 and a text
    /// 64 ASCII bytes padded with zeros.
    /// </summary>
    public static class MemoryMap
    {
        public static readonly Map<FlightValues> FlightData = new Map<FlightValues>("FlightData");
        public static readonly Map<EnviroValues> EnviroData = new Map<EnviroValues>("EnviroData");
        public static readonly Map<AcfSystemsValues> AcfSystemsData = new Map<AcfSystemsValues>("AcfSystemsData");
        public static readonly Map<MiscValues> MiscData = new Map<MiscValues>("MiscData");
        public static readonly ButtonMap ButtonData = new ButtonMap();

        public class FlightValues
        {
            public double RadioAltPilot;
            public double DHBugLow;
            public double DHBugHigh;
            public double DHBugPilot;
        }

        public class EnviroValues
        {
            public double IsDark;
        }

        public class AcfSystemsValues
        {
            public float Battery1PowerOn;
            public float Battery2PowerOn;
        }

        public class MiscValues
        {
            public string Simulator = "";
        }

        public class ButtonValues
        {
            public string ButtonPressed = "";
        }

        public class Map<T> where T : new()
        {
            private const int textLength = 64;
            private readonly string name;
            private readonly FieldInfo[] fields = typeof(T).GetFields().OrderBy(field => field.MetadataToken).ToArray();
            private MemoryMappedFile file;
            private MemoryMappedViewAccessor view;
            public T data = new T();

            public Map(string name)
            {
                this.name = name;
            }

            /// <summary>
            /// Opens the map's file, creating it when the interface has not.
            /// </summary>
            public void openOrCreate()
            {
                int size = fields.Sum(field => width(field));
                FileStream stream = new FileStream(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                if (stream.Length < size)
                    stream.SetLength(size);
                file = MemoryMappedFile.CreateFromFile(stream, null, 0, MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, false);
            }

            /// <summary>
            /// Opens the view and takes what the map already holds.
            /// </summary>
            public void initialize()
            {
                view = file.CreateViewAccessor();
                read();
            }

            /// <summary>
            /// Copies the map's current contents into data.
            /// </summary>
            public void read()
            {
                copy(false);
            }

            /// <summary>
            /// Copies data into the map.
            /// </summary>
            public void write()
            {
                copy(true);
            }

            private void copy(bool toMap)
            {
                int offset = 0;
                foreach (FieldInfo field in fields)
                {
                    byte[] bytes = new byte[width(field)];
                    if (toMap)
                    {
                        object value = field.GetValue(data);
                        if (value is double)
                            bytes = BitConverter.GetBytes((double)value);
                        else if (value is float)
                            bytes = BitConverter.GetBytes((float)value);
                        else
                            Encoding.ASCII.GetBytes((string)value, 0, ((string)value).Length, bytes, 0);
                        view.WriteArray(offset, bytes, 0, bytes.Length);
                    }
                    else
                    {
                        view.ReadArray(offset, bytes, 0, bytes.Length);
                        if (field.FieldType == typeof(double))
                            field.SetValue(data, BitConverter.ToDouble(bytes, 0));
                        else if (field.FieldType == typeof(float))
                            field.SetValue(data, BitConverter.ToSingle(bytes, 0));
                        else
                            field.SetValue(data, Encoding.ASCII.GetString(bytes).TrimEnd('\0'));
                    }
                    offset += bytes.Length;
                }
            }

            private static int width(FieldInfo field)
            {
                if (field.FieldType == typeof(double))
                    return 8;
                if (field.FieldType == typeof(float))
                    return 4;
                return textLength;
            }
        }

        public class ButtonMap : Map<ButtonValues>
        {
            public ButtonMap() : base("ButtonData")
            {
            }

            /// <summary>
            /// Takes the button press the interface left in the map.
            /// </summary>
            public void getButtonPress()
            {
                read();
            }

            /// <summary>
            /// Clears the press in the map, so that the next read does not act on it again.
            /// </summary>
            public void removeButtonPress()
            {
                data.ButtonPressed = "";
                write();
            }
        }
    }
}
