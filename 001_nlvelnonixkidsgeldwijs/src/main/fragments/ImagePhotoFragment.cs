/*
 * Shows a live camera preview and saves one preview frame as a JPEG when the photo button is
 * pressed. The surface callbacks drive the camera: SurfaceCreated opens and starts it,
 * SurfaceDestroyed stops and releases it, and the swap button does both to move between camera 0
 * and camera 1. The photo button asks for a single preview frame, which OnPreviewFrame encodes and
 * hands to the callback with its file path before popping this fragment. Accelerometer events,
 * registered in OnCreate and unregistered in OnDestroy, serve only as a prompt to check whether
 * the display rotation changed and to restart the preview to match.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.interfaces;
using Java.Lang;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Android.Media;

namespace nl.velnonix.kidsgeldwijs.main.fragments
{
    /// <summary>
    /// This fragment lets the user make a photo with the devices camera
    /// </summary>
    public class ImagePhotoFragment : Fragment, ISurfaceHolderCallback, Android.Hardware.Camera.IPreviewCallback, ISensorEventListener
	{
		private ImagePickerCallback imagePickerCallback;
        private Global.ImageType imageType;

        private SurfaceView surfaceView;
		private ISurfaceHolder surfaceHolder;
		private Android.Hardware.Camera camera;
	    private SoundHelper soundhelper;
		/// <summary>
		/// Index passed to Camera.Open; only 0 and 1 are ever set.
		/// </summary>
		private int cameraId;

	    /// <summary>
	    /// Display rotation seen at the last sensor event. It starts at 0, so nothing is
	    /// reconfigured until the rotation differs from 0.
	    /// </summary>
	    private int prevOrientation;
        private Display display;
	    private SensorManager mSensorManager;
	    private Sensor mAccelerometer;
	    
        public ImagePhotoFragment(ImagePickerCallback imagePickerCallback, Global.ImageType imageType)
        {
            this.imagePickerCallback = imagePickerCallback;
            this.imageType = imageType;
        }

	    public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
	    {
	    }

	    public void OnSensorChanged(SensorEvent e)
	    {
	        // Skipped while no camera is open, such as before the surface exists or after a failed
	        // start.
	        if (camera != null)
	        {
	            if (prevOrientation != display.Orientation)
	            {
	                // Set correct orientation
                    int rotationDegrees = 0;
                    // Only a 180-degree display rotation flips the preview; every other rotation
                    // uses 0 degrees.
                    if (display.Orientation == (int)SurfaceOrientation.Rotation180)
                    { 
                        rotationDegrees = 180;
                    }

	                // The parameters are read and written back unchanged, and the preview is
	                // re-attached and restarted so the new orientation takes effect.
	                var parameters = camera.GetParameters();
                    camera.SetDisplayOrientation(rotationDegrees);
                    camera.SetPreviewDisplay(surfaceHolder);
                    camera.SetParameters(parameters);
	                camera.StartPreview();
	            }
	            prevOrientation = display.Orientation;
	        }
        }
	    
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
            var wm = Activity.GetSystemService (Context.WindowService).JavaCast<IWindowManager> ();
            display = wm.DefaultDisplay;

	        mSensorManager = (SensorManager)Activity.GetSystemService(Context.SensorService);
            mAccelerometer = mSensorManager.GetDefaultSensor(SensorType.Accelerometer);
	        mSensorManager.RegisterListener(this, mAccelerometer, SensorDelay.Normal);
	    }

	    public override void OnDestroy()
	    {
	        base.OnDestroy();
	        mSensorManager.UnregisterListener(this);
	    }
		
		public override View OnCreateView (LayoutInflater inflater, ViewGroup grp, Bundle bundle)
		{
			base.OnCreateView (inflater, grp, bundle);
            View view = inflater.Inflate (Resource.Layout.ImagePhoto, grp, false);
			//Render correct font in this view
			FontManager.SetFont((ViewGroup)view);

		    var photoButton = view.FindViewById<ImageButton> (Resource.Id.btnTakePhoto);
            var swapCameraButton = view.FindViewById<ImageButton> (Resource.Id.btnSwapCamera);
            surfaceView = view.FindViewById<SurfaceView>(Resource.Id.surfaceView);

            soundhelper = new SoundHelper(Activity);
            soundhelper.LoadSound(SoundIDS.CameraClick);

	        // With no camera, the surface gets no callback and the photo button no handler, so no
	        // preview appears and pressing the button does nothing.
	        if (Android.Hardware.Camera.NumberOfCameras > 0)
	        {
	            surfaceHolder = surfaceView.Holder;
                surfaceHolder.AddCallback(this);
                surfaceHolder.SetType(SurfaceType.PushBuffers);
                cameraId = 0;

                // The swap button is wired only when a second camera exists. Otherwise it is
                // hidden but still takes its layout space.
                if (Android.Hardware.Camera.NumberOfCameras > 1)
                {
                    swapCameraButton.Click += (object sender, EventArgs e) =>
                    {
                        if (cameraId == 0)
                        {
                            cameraId = 1;
                        }
                        else
                        {
                            cameraId = 0;
                        }
                        // The open camera is released before the other index is opened.
                        stopPreview();
                        startPreview();
                    };
                }
                else
                {
                    swapCameraButton.Visibility = ViewStates.Invisible;
                }
                photoButton.Click += (sender, e) =>
		        {
		            if (camera != null)
		            {
                        // Requests exactly one frame: OnPreviewFrame runs for the next preview
                        // frame only.
                        camera.SetOneShotPreviewCallback(this);
                    }
		        };
            }

		    return view;
		}
		private void startPreview(){
			// Opened from SurfaceCreated rather than OnCreateView, because the preview needs a
			// surface that exists only once that callback fires.
			camera = Android.Hardware.Camera.Open (cameraId);
			if (camera != null) {
				// Any failure while configuring or starting the preview releases the camera and
				// leaves the field null. That disables both the photo button and the sensor
				// handling.
				try {
				    var parameters = camera.GetParameters ();
				    SetSurfaceHolderSize (parameters);
                    camera.SetPreviewDisplay (surfaceHolder);
                    camera.StartPreview ();
				} catch (System.Exception) {
					camera.Release ();
					camera = null;
				}
			}
		}

	    private void SetSurfaceHolderSize(Android.Hardware.Camera.Parameters parameters)
	    {
	        int pixelHeight = 400;
            float pixelWidth = 400f;
	        // Height is fixed at 400 and width follows the preview aspect ratio. A 640x480 preview
	        // gives a ratio of 1.333 and a fixed size of 533x400.
	        var ratio = (float)parameters.PreviewSize.Width / (float)parameters.PreviewSize.Height;
	        surfaceHolder.SetFixedSize((int)(pixelWidth * ratio), pixelHeight);
	    }

	    private void stopPreview(){
			if (camera != null) {
				camera.StopPreview ();
				camera.Release ();
				camera = null;
			}
		}

		public void OnPreviewFrame(byte[] _data, Android.Hardware.Camera _camera) {
			// play fake sound
			soundhelper.PlaySound (SoundIDS.CameraClick);
		    // The raw bytes are in the camera's preview format and size, which YuvImage needs to
		    // interpret them.
		    var parameters = camera.GetParameters();
		    Android.Hardware.Camera.Size size = parameters.PreviewSize;

		    string applicationFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		    // The file name is a timestamp to the second plus _tmp.jpg, in the app's personal
		    // folder.
		    string filename = System.IO.Path.Combine(applicationFolderPath, DateTime.Now.ToString("yyyyMMddHHmmss") + "_tmp" + ".jpg");
            FileStream fileStream = File.Create(filename, 1024);
		    YuvImage image = new YuvImage(_data, parameters.PreviewFormat, size.Width,size.Height, null);
            // The whole frame is compressed at quality 100 straight into the file stream.
            image.CompressToJpeg(new Rect(0, 0, image.Width, image.Height), 100, fileStream);
            fileStream.Close();
            image = null;
			// The preview is stopped here, but the camera stays open until SurfaceDestroyed
			// releases it.
			camera.StopPreview ();

            imagePickerCallback.OnImageReturned(filename, true);
            FragmentManager.PopBackStack();    
        }

        public void SurfaceCreated (ISurfaceHolder holder){
            startPreview();
		}

		public void SurfaceDestroyed (ISurfaceHolder holder){
			stopPreview();
        }

        public void SurfaceChanged (ISurfaceHolder holder, Format format, int w, int h){
		}
	}
}
