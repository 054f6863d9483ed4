// Stand-in for Android.Content.PM: the package's manifest (Properties/AndroidManifest.xml beside
// the app's assembly) and the activity attributes' enums.
using System;
using System.IO;
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        private static PackageManager _instance;

        public static PackageManager Instance => _instance ??= new PackageManager();

        internal Manifest Manifest { get; } = new Manifest();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // packageName and flags are ignored, and this always describes the app's own manifest.
            // Android throws NameNotFoundException for a package that is not installed.
            return new PackageInfo { PackageName = Manifest.Package, VersionName = Manifest.VersionName, VersionCode = Manifest.VersionCode };
        }
    }

    internal sealed class Manifest
    {
        public Manifest()
        {
            string file = Path.Combine(Path.GetDirectoryName(Android.Runtime.ResourceIdManager.AppResource.Assembly.Location), "Properties", "AndroidManifest.xml");
            XElement root = XDocument.Load(file).Root;
            Package = (string)root.Attribute("package");
            VersionName = (string)root.Attribute(Resources.AndroidNs + "versionName");
            VersionCode = (int?)root.Attribute(Resources.AndroidNs + "versionCode") ?? 1;
        }

        public string Package { get; }
        public string VersionName { get; }
        public int VersionCode { get; }
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public string VersionName;
        public int VersionCode;
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        SensorLandscape = 6
    }

    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 16,
        KeyboardHidden = 32,
        Orientation = 128,
        ScreenSize = 1024
    }
}
