using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using nl.velnonix.kidsgeldwijs.main.helpers;
using Xunit;

namespace KidsGeldWijs.Tests
{
    /// <summary>The picture pickers of the create-profile form: camera, avatars, gallery and crop.</summary>
    public class PickerTests : DeviceTest
    {
        private static readonly Color Green = Color.ParseColor("#1e5631");

        /// <summary>Opens the create-profile form from the login screen.</summary>
        private void OpenForm()
        {
            Seed("Eva", "1111", ouder: true);
            Start();
            Device.Tap("button_new_profile");
            WaitFor(() => Shows("makephoto"));
        }

        private void TakePhoto()
        {
            Device.Tap("makephoto");
            WaitFor(() => Shows("surfaceView"));
            Device.Tap("btnTakePhoto");
            WaitFor(() => Shows("cropImageView"));
            Device.Wait(100);
        }

        private void FillAndSave()
        {
            Device.Type("vaultinput_name", "Tim");
            Device.Done("vaultinput_name");
            Device.Type("year", "2012");
            Device.Tap("button1");
            Device.Type("vaultcode_one", "1234");
            Device.Tap("save");
            WaitFor(() => !Shows("save"));
        }

        /// <summary>The base names of the picture files in the personal folder.</summary>
        private static HashSet<string> Bases() => Directory.GetFiles(Home, "*_regular.png").Select(f => f.Substring(0, f.Length - "_regular.png".Length)).ToHashSet();

        private static Bitmap Decode(string file) => BitmapFactory.DecodeFile(file);

        private static Color At(Bitmap b, int x, int y) => new Color(b.GetPixel(x, y));

        private Bitmap Shown(string id) => Run(() => ((Android.Graphics.Drawables.BitmapDrawable)((ImageView)Device.Find(id)).Drawable).Bitmap);

        /// <summary>The crop box's corners carry its green handles.</summary>
        private void AssertBox(int l, int t, int r, int b)
        {
            Bitmap view = Run(() =>
            {
                var crop = Device.Find("cropImageView");
                crop.DrawingCacheEnabled = true;
                Bitmap cache = crop.DrawingCache;
                crop.DrawingCacheEnabled = false;
                return cache;
            });
            Assert.Equal(Green, At(view, l + 3, t + 3));
            Assert.Equal(Green, At(view, r - 3, t + 3));
            Assert.Equal(Green, At(view, l + 3, b - 3));
            Assert.Equal(Green, At(view, r - 3, b - 3));
        }

        private void Drag(float x0, float y0, float x1, float y1)
        {
            Device.Touch("cropImageView", "down", x0, y0);
            Device.Touch("cropImageView", "move", x1, y1);
            Device.Touch("cropImageView", "up", x1, y1);
        }

        /// <summary>A red picture with a blue block in its top-left quarter, as PNG or as JPEG with an EXIF orientation.</summary>
        private static void Picture(string name, int w, int h, int orientation = 0)
        {
            Bitmap bitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            canvas.DrawColor(Color.Red);
            canvas.DrawRect(0, 0, w / 2, h / 4, new Paint { Color = Color.Blue });
            var stream = new MemoryStream();
            bitmap.Compress(name.EndsWith(".png") ? Bitmap.CompressFormat.Png : Bitmap.CompressFormat.Jpeg, 95, stream);
            byte[] data = stream.ToArray();
            if (orientation > 0)
            {
                // APP1 "Exif", big-endian TIFF, IFD0 with one entry: Orientation (0x0112, SHORT).
                byte[] app1 = { 0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0, (byte)'M', (byte)'M', 0, 42, 0, 0, 0, 8, 0, 1, 0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, (byte)orientation, 0, 0, 0, 0, 0, 0 };
                data = data.Take(2).Concat(app1).Concat(data.Skip(2)).ToArray();
            }
            string dir = System.IO.Path.Combine(Home, "Pictures");
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(System.IO.Path.Combine(dir, name), data);
        }

        [Fact]
        public void CameraShowsThePreviewAndTheShutterClicksAndLeadsToTheCrop()
        {
            OpenForm();
            Device.Tap("makephoto");
            WaitFor(() => Shows("surfaceView"));
            // The one camera cannot be swapped.
            Assert.False(Shows("btnSwapCamera"));

            Device.Tap("btnTakePhoto");
            WaitFor(() => Shows("cropImageView"));
            Assert.Equal(1, Count("sound: camera"));
            Assert.False(Shows("surfaceView"));
            Bitmap photo = Shown("cropImageView");
            Assert.Equal((640, 480), (photo.Width, photo.Height));
            // The blank frame is black, and its JPEG is gone once the crop step has it.
            Assert.Equal(Color.Black, At(photo, 320, 240));
            Assert.Empty(Directory.GetFiles(Home, "*_tmp.jpg"));
        }

        [Fact]
        public void AvatarsAreListedAndPickingOneWritesThePictureFilesAtOnce()
        {
            OpenForm();
            Device.Tap("chooseimage");
            WaitFor(() => Shows("gridviewImages"));
            string screen = Screen();
            for (int i = 1; i <= 8; i++)
            {
                Assert.Contains("ImageView image=avatar_" + i + "+glow", screen);
            }

            Device.Item("gridviewImages", 2);
            string avatar = Assert.Single(Bases());
            foreach (string kind in new[] { "_regular", "_border_normal", "_border_selected" })
            {
                Bitmap file = Decode(avatar + kind + ".png");
                Assert.Equal((300, 300), (file.Width, file.Height));
            }
            WaitFor(() => Shows("vault_imageitem_selected"));
            Assert.False(Shows("gridviewImages"));
            Assert.False(Shows("makephoto"));
            Assert.Equal(300, Shown("vault_imageitem_selected").Width);
        }

        [Fact]
        public void GalleryListsThePicturesAndTurnsTheChosenOneByItsExifOrientation()
        {
            OpenForm();
            Device.Tap("choosegallery");
            WaitFor(() => Shows("textNoImagesFound"));
            Assert.Contains("TextView textNoImagesFound \"Er zijn geen foto's gevonden.\"", Screen());
            Device.Back();
            WaitFor(() => Shows("choosegallery"));

            Picture("a.png", 300, 300);
            Picture("b.jpg", 400, 200, 6);
            Device.Tap("choosegallery");
            WaitFor(() => Screen().Contains("ImageView image=bitmap+glow (x2)"));
            Assert.False(Shows("textNoImagesFound"));

            Device.Item("gridviewImages", 1);
            WaitFor(() => Shows("cropImageView"));
            // Turned 90 degrees clockwise: upright, with the blue block now at the top right.
            Bitmap picture = Shown("cropImageView");
            Assert.Equal((200, 400), (picture.Width, picture.Height));
            Assert.True(At(picture, 190, 10).B > 200 && At(picture, 190, 10).R < 60);
            Assert.True(At(picture, 10, 10).R > 200 && At(picture, 10, 10).B < 60);
            // The gallery's own files stay.
            Assert.Equal(2, Directory.GetFiles(System.IO.Path.Combine(Home, "Pictures")).Length);
        }

        [Fact]
        public void CropBoxMovesAndResizesAndAcceptingWritesTheFilesThatTheSavedProfileKeeps()
        {
            OpenForm();
            TakePhoto();
            // The 640 x 480 frame fills the 800 x 600 view; the box starts centred, 200 wide.
            AssertBox(300, 200, 500, 400);
            Drag(400, 300, 450, 320);
            AssertBox(350, 220, 550, 420);
            Drag(550, 420, 600, 470);
            AssertBox(350, 220, 600, 470);

            Device.Tap("useImageButton");
            WaitFor(() => Shows("vault_imageitem_selected"));
            string photo = Assert.Single(Bases());
            Assert.Equal(300, Shown("vault_imageitem_selected").Width);

            FillAndSave();
            var tim = Logic.GetProfielen().Single(p => p.naam == "Tim");
            Assert.Equal(photo, tim.foto);
            Assert.True(File.Exists(photo + "_border_selected.png"));
        }

        [Fact]
        public void BackAndReopeningThePickersLeaveTheFormAsItWas()
        {
            OpenForm();
            Device.Type("vaultinput_name", "Tim");
            Device.Tap("chooseimage");
            WaitFor(() => Shows("gridviewImages"));
            Device.Back();
            WaitFor(() => !Shows("gridviewImages"));
            TakePhoto();
            Device.Back();
            WaitFor(() => !Shows("cropImageView"));
            Assert.True(Shows("makephoto"));
            Assert.Equal("Tim", Text("vaultinput_name"));
            Assert.Empty(Bases());

            Device.Tap("chooseimage");
            WaitFor(() => Shows("gridviewImages"));
            Device.Item("gridviewImages", 0);
            WaitFor(() => Shows("vault_imageitem_selected"));
            Device.Tap("vault_imageitem_selected");
            Assert.True(Shows("choosegallery"));
            Assert.False(Shows("vault_imageitem_selected"));

            // Switching pickers midway leaves no stale step behind: saving closes the form.
            Device.Tap("makephoto");
            WaitFor(() => Shows("surfaceView"));
            Device.Tap("chooseimage");
            WaitFor(() => Shows("gridviewImages"));
            Device.Item("gridviewImages", 1);
            WaitFor(() => Shows("vault_imageitem_selected"));
            FillAndSave();
            Assert.False(Shows("rlOverlayBackground"));
            Assert.Contains(Logic.GetProfielen().Single(p => p.naam == "Tim").foto, Bases());
        }

        [Fact]
        public void SwitchingPickersOnTheGoalAndChoreFormsLeavesNoStaleStepAndSavingClosesThem()
        {
            StartLoggedIn(Seed("Tim", "1234"));
            Device.Tap("imageButton_CloseButton_Fragment_SafeFor");
            WaitFor(() => Shows("fos_etxt_title"));
            Device.Type("fos_etxt_title", "Bal");
            Device.Type("fos_etxt_payment_1", "3");
            SwitchAndPick("fos_button_take_photo", "fos_button_take_from_avatar");
            Device.Tap("fos_bnt_save");
            WaitFor(() => !Shows("fos_etxt_title"));

            WaitFor(() => Run(() => Device.Find("button_chores").Enabled));
            Device.Tap("button_chores");
            WaitFor(() => Shows("newKarweiButton"));
            Device.Tap("newKarweiButton");
            WaitFor(() => Shows("choreDesc"));
            SwitchAndPick("photoButton", "browseImageButton");
            Device.Type("choreDesc", "Afwassen");
            Device.Type("choreForWho", "Mama");
            Device.Type("choreDuckats", "3");
            Device.Tap("choreButton");
            WaitFor(() => Shows("saveAutographImageButton"));
            Device.Tap("saveAutographImageButton");
            WaitFor(() => !Shows("choreDesc"));
        }

        [Fact]
        public void AGoalPictureCellThatTheGridReusesShowsTheCategoryOfItsNewPlace()
        {
            StartLoggedIn(Seed("Tim", "1234"));
            Device.Tap("imageButton_CloseButton_Fragment_SafeFor");
            WaitFor(() => Shows("fos_etxt_title"));
            Device.Tap("fos_button_take_from_avatar");
            WaitFor(() => Shows("gridviewImages"));
            // Scrolling hands the cell of the first picture back for the second.
            string label = Run(() =>
            {
                var grid = (GridView)Device.Find("gridviewImages");
                var cell = (Android.Views.ViewGroup)grid.Adapter.GetView(1, grid.GetChildAt(0), grid);
                return ((TextView)cell.GetChildAt(0)).Text;
            });
            Assert.Equal("Sport", label);
        }

        /// <summary>Opens the camera, then the avatars instead, and picks one.</summary>
        private void SwitchAndPick(string camera, string avatars)
        {
            Device.Tap(camera);
            WaitFor(() => Shows("surfaceView"));
            Device.Tap(avatars);
            WaitFor(() => Shows("gridviewImages"));
            Device.Item("gridviewImages", 1);
            WaitFor(() => !Shows("gridviewImages"));
        }

        [Fact]
        public void CornersDraggedPastTheImageSnapToItsEdgeAndKeepTheBoxSquare()
        {
            OpenForm();
            TakePhoto();
            // The top-right corner up and to the right: the top reaches the image's top edge.
            Drag(500, 200, 900, -200);
            AssertBox(300, 0, 700, 400);
            // The bottom-left corner down and to the left: the bottom reaches the bottom edge.
            Drag(300, 400, -300, 1000);
            AssertBox(100, 0, 700, 600);
        }

        [Fact]
        public void ImageParserWritesRoundedPicturesOf300WithTheGlowColours()
        {
            Bitmap Source()
            {
                Bitmap b = Bitmap.CreateBitmap(500, 400, Bitmap.Config.Argb8888);
                new Canvas(b).DrawColor(Color.White);
                return b;
            }
            Color orange = Color.ParseColor("#f5a623");
            Color blue = Color.ParseColor("#4a90e2");
            string two = ImageParser.GetItemImageFromBitmap(Source(), new List<Color> { orange, blue });
            string one = ImageParser.GetItemImageFromBitmap(Source(), new List<Color> { orange });
            Assert.NotEqual(two, one);
            Assert.Equal(Home, System.IO.Path.GetDirectoryName(two));
            Assert.False(File.Exists(one + "_border_selected.png"));

            Bitmap regular = Decode(two + "_regular.png");
            Assert.Equal((300, 300), (regular.Width, regular.Height));
            // Opaque inside the rounded shape, transparent in its corners and margin.
            Assert.Equal(Color.White, At(regular, 150, 150));
            Assert.Equal(255, At(regular, 40, 40).A);
            Assert.Equal(0, At(regular, 17, 17).A);
            Assert.Equal(0, At(regular, 5, 150).A);
            // The glow lies around the shape in each file's colour, with the picture on top.
            Bitmap normal = Decode(two + "_border_normal.png");
            Bitmap selected = Decode(two + "_border_selected.png");
            Assert.Equal(Color.White, At(normal, 150, 150));
            Color n = At(normal, 10, 150);
            Color s = At(selected, 10, 150);
            Assert.True(n.A > 0 && n.A < 255 && n.R > n.B, "normal glow " + n);
            Assert.True(s.A > 0 && s.A < 255 && s.B > s.R, "selected glow " + s);
        }

        [Fact]
        public void ExifOrientationTurnsBy180And90And270AndOtherwiseNot()
        {
            var turns = new Dictionary<int, int> { { 0, 0 }, { 1, 0 }, { 3, 180 }, { 6, 90 }, { 8, 270 } };
            foreach (var (exif, degrees) in turns)
            {
                Picture("p" + exif + ".jpg", 40, 20, exif);
                Assert.Equal(degrees, ImageParser.GetImageOrientation(System.IO.Path.Combine(Home, "Pictures", "p" + exif + ".jpg")));
            }
            Picture("q.png", 40, 20);
            Assert.Equal(0, ImageParser.GetImageOrientation(System.IO.Path.Combine(Home, "Pictures", "q.png")));
            Assert.Equal(0, ImageParser.GetImageOrientation(System.IO.Path.Combine(Home, "missing.jpg")));
        }
    }
}
