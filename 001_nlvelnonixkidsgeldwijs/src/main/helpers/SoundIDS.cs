/*
 * Numbers each sound effect with a fixed explicit integer from 1 to 15, so ids stay stable when
 * members are reordered, and 0, the enum default, names no sound.
 */
namespace nl.velnonix.kidsgeldwijs.main.helpers
{
    // IDS for the sounds that can be played
    public enum SoundIDS
    {
        DragCoinId = 1,
        DragPaperId = 2,

        CoinBackId = 3,
        CoinDropId = 4,

        SaveGoalReachedId = 5,

        WisselId = 6,

        CameraClick = 7,

        Pin = 8,
        WrongPin = 9,
        GoodPin = 10,

        DoorOpen = 11,
        DoorClose = 12,

        WriteSignature = 13,

        TogglePin = 14,

        PaperDropId = 15
    }
}
