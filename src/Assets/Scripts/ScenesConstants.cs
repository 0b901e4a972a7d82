/*
 * Declares two compile-time integer constants, 0 and 1, for the main menu and gameplay scenes.
 */
namespace PinAway
{
    public class ScenesConstants 
    {
        public const int MainMenu = 0;
        public const int Gameplay = 1;
    }
}
