// Stand-in for the keyer's audio device (Io1274), which can't be had here. It keeps the last
// on/off state that the program set, where a test can read it.
namespace Rentavan
{
    public static class Io1274
    {
        public static int AudioControl { get; private set; }

        public static int AudioTone { get; private set; }

        public static void audioControl(int on)
        {
            AudioControl = on;
        }

        public static void audioTone(int on)
        {
            AudioTone = on;
        }
    }
}
