/*
 * Defines two OnImageReturned overloads that deliver a picture path and a cropping flag; one also
 * carries a placeholder string.
 */
namespace nl.velnonix.kidsgeldwijs.main.interfaces
{
    public interface ImagePickerCallback
    {
        void OnImageReturned(string picturePath, bool needsCropping);

        void OnImageReturned(string picturePath, bool needsCropping, string placeholder);
    }
}
