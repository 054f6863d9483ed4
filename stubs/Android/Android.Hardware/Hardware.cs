// Stand-in for Android.Hardware: one back camera whose preview gives blank frames of its preview
// size, and a sensor manager that delivers the readings the device is told to send.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        private static Camera _open;
        private readonly Parameters _parameters = new Parameters();
        private bool _previewing;
        private IPreviewCallback _oneShot;

        private Camera()
        {
        }

        public static int NumberOfCameras => 1;

        /// <summary>A new device's camera is free.</summary>
        internal static void Reset()
        {
            _open = null;
        }

        /// <summary>Opens the camera; it is busy until released, as on Android.</summary>
        public static Camera Open(int cameraId)
        {
            if (cameraId < 0 || cameraId >= NumberOfCameras)
            {
                throw new Java.Lang.RuntimeException("Fail to connect to camera service");
            }
            if (_open != null)
            {
                throw new Java.Lang.RuntimeException("Fail to connect to camera service");
            }
            _open = new Camera();
            return _open;
        }

        public Parameters GetParameters() => _parameters;

        /// <summary>
        /// The argument is ignored in this stub, whereas Android applies the given parameters to
        /// the camera; GetParameters here hands out one shared object, so a change made to it shows
        /// at once without this call, unlike Android, where GetParameters returns a fresh copy.
        /// </summary>
        public void SetParameters(Parameters parameters)
        {
        }

        /// <summary>
        /// Ignored in this stub; on Android this turns the preview display by the given degrees.
        /// </summary>
        public void SetDisplayOrientation(int degrees)
        {
        }

        public void SetPreviewDisplay(ISurfaceHolder holder)
        {
        }

        public void StartPreview()
        {
            _previewing = true;
            DeliverOneShot();
        }

        public void StopPreview()
        {
            _previewing = false;
        }

        public void Release()
        {
            _previewing = false;
            if (_open == this)
            {
                _open = null;
            }
        }

        /// <summary>The next preview frame goes to the callback, once.</summary>
        public void SetOneShotPreviewCallback(IPreviewCallback cb)
        {
            _oneShot = cb;
            DeliverOneShot();
        }

        private void DeliverOneShot()
        {
            if (!_previewing || _oneShot == null)
            {
                return;
            }
            IPreviewCallback cb = _oneShot;
            _oneShot = null;
            Size size = _parameters.PreviewSize;
            // A blank NV21 frame: black luma, neutral chroma.
            byte[] frame = new byte[size.Width * size.Height * 3 / 2];
            for (int i = size.Width * size.Height; i < frame.Length; i++)
            {
                frame[i] = 128;
            }
            new Handler().PostDelayed(() =>
            {
                if (_previewing)
                {
                    cb.OnPreviewFrame(frame, this);
                }
            }, 33);
        }

        public interface IPreviewCallback
        {
            void OnPreviewFrame(byte[] data, Camera camera);
        }

        public class Size : Java.Lang.Object
        {
            public Size(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }
            public int Height { get; }
        }

        public class Parameters : Java.Lang.Object
        {
            public Size PreviewSize { get; } = new Size(640, 480);
            public ImageFormatType PreviewFormat { get; set; } = ImageFormatType.Nv21;
        }
    }

    public enum SensorType
    {
        Accelerometer = 1
    }

    public enum SensorDelay
    {
        Fastest = 0,
        Game = 1,
        Ui = 2,
        Normal = 3
    }

    public enum SensorStatus
    {
        Unreliable = 0,
        AccuracyLow = 1,
        AccuracyMedium = 2,
        AccuracyHigh = 3
    }

    public class Sensor : Java.Lang.Object
    {
        internal Sensor(SensorType type)
        {
            Type = type;
        }

        public SensorType Type { get; }
    }

    public class SensorEvent : Java.Lang.Object
    {
        internal SensorEvent(Sensor sensor, float[] values)
        {
            Sensor = sensor;
            Values = values;
            // DateTime ticks are 100 ns, so this gives nanoseconds of local wall-clock time since
            // year 1, unlike Android, whose sensor timestamp is not wall-clock time.
            Timestamp = DateTime.Now.Ticks * 100;
        }

        public Sensor Sensor { get; }
        public IList<float> Values { get; }
        public long Timestamp { get; }
    }

    public interface ISensorEventListener
    {
        void OnAccuracyChanged(Sensor sensor, [Android.Runtime.GeneratedEnum] SensorStatus accuracy);
        void OnSensorChanged(SensorEvent e);
    }

    public class SensorManager : Java.Lang.Object
    {
        private static SensorManager _instance = new SensorManager();
        private readonly Sensor _accelerometer = new Sensor(SensorType.Accelerometer);
        private readonly List<(ISensorEventListener Listener, Sensor Sensor)> _listeners = new List<(ISensorEventListener, Sensor)>();

        internal static SensorManager Instance => _instance;

        /// <summary>A new device has no listeners.</summary>
        internal static void Reset()
        {
            _instance = new SensorManager();
        }

        public Sensor GetDefaultSensor(SensorType type)
        {
            return type == SensorType.Accelerometer ? _accelerometer : null;
        }

        /// <summary>
        /// The rate is ignored in this stub; every reading passed to Deliver reaches each listener
        /// registered for that sensor type, however fast it was asked for.
        /// </summary>
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate)
        {
            if (sensor == null)
            {
                return false;
            }
            _listeners.Add((listener, sensor));
            return true;
        }

        public void UnregisterListener(ISensorEventListener listener)
        {
            _listeners.RemoveAll(l => l.Listener == listener);
        }

        public void UnregisterListener(ISensorEventListener listener, Sensor sensor)
        {
            _listeners.RemoveAll(l => l.Listener == listener && l.Sensor == sensor);
        }

        internal void Deliver(SensorType type, float[] values)
        {
            foreach (var (listener, sensor) in _listeners.Where(l => l.Sensor.Type == type).ToList())
            {
                listener.OnSensorChanged(new SensorEvent(sensor, (float[])values.Clone()));
            }
        }
    }
}
